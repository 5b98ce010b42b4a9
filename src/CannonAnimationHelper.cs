/*
 * Animator parameter name and integer state values for cannon idle and firing.
 */
using UnityEngine;

public static class CannonAnimationHelper
{
    public const string StateName = "State";

    public static class StateValue
    {
        public const int Idel = 0;
        public const int Fire = 1;
    }
}
