/*
 * Animator parameter name and integer state values for animal idle and running.
 */
using UnityEngine;

public static class AnimalAnimationHelper
{
    public const string StateName = "State";
    public static class StateValue
    {
        public const int Idel = 0;
        public const int Run = 1;
    }
}
