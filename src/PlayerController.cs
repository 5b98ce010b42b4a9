/*
 * Moves the hero from touch input on each physics step. While any finger is down, the hero runs
 * right at maxSpeed facing +x with the step sound playing; otherwise it stands still facing y =
 * 180. The Animator integer PlayerState is 0 when standing, 1 when running and 2 after KillHero.
 * GameLogic calls the end states through SendMessage with the two name constants.
 */
using UnityEngine;
using Lean.Touch;
using DG.Tweening;

public class PlayerController : MonoBehaviour { 
    /// <summary>
    /// These strings must match the method names KillHero and PlayFinishAnimation, or the
    /// SendMessage calls find no receiver.
    /// </summary>
    public static readonly string Msg_Kill_Hero = "KillHero";
    public static readonly string Msg_Finished_Game = "PlayFinishAnimation";

    CharacterController controller;
    Animator animator;
    /// <summary>
    /// This holds the current target yaw, so a turn tween starts only once per change of state.
    /// </summary>
    int currentRotate;

    AudioSource stepSound;

    [Header("移动速度")]
    public float maxSpeed = 15.0f; 
    public float gravity = 0.1f; 
    Vector3 moveDirection = Vector3.zero; 
    // Use this for initialization
    void Start() { 
        //初始化
        controller = GetComponent<CharacterController>();  
        animator = GetComponent<Animator>();

        moveDirection.y = -gravity; 
        currentRotate = 180; 
        this.transform.localEulerAngles = new Vector3(0,180,0);

        stepSound = GetComponent<AudioSource>();
    }

    private void FixedUpdate()
    {
        // When input is not allowed, the method returns before anything moves, including the
        // vertical component.
        if (TheGame.Instance.IsCanTouchWhenGamePlaying() ==false )
        {
            return;
        } 
        if (LeanTouch.Fingers.Count > 0)
        {
            // Animation and sound change only when the state changes, so they are not restarted
            // every step.
            if (animator.GetInteger(PlayerAnimationHelper.StateName) != PlayerAnimationHelper.StateValue.Run)
            {
                animator.SetInteger(PlayerAnimationHelper.StateName, PlayerAnimationHelper.StateValue.Run);
                SoundManager.Instance.PlaySound(stepSound);
                if (currentRotate == 180)
                {
                    currentRotate = 90;
                    // DOKill stops a turn still in progress before the opposite turn starts.
                    this.transform.DOKill();
                    this.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.1f);
                }
            }
            moveDirection.x = maxSpeed;
        }
        else
        {
            if (animator.GetInteger(PlayerAnimationHelper.StateName) != PlayerAnimationHelper.StateValue.Idel)
            {
                animator.SetInteger(PlayerAnimationHelper.StateName, PlayerAnimationHelper.StateValue.Idel);
                SoundManager.Instance.PauseSound(stepSound);
                if (currentRotate == 90)
                {
                    currentRotate = 180;
                    this.transform.DOKill();
                    this.transform.DOLocalRotate(new Vector3(0, 180, 0), 0.1f);
                }
                
            }
            moveDirection.x =  0;

        } 

        // Inside FixedUpdate, Time.deltaTime gives the fixed step, so at 0.02 s the hero moves 15
        // × 0.02 = 0.3 units per step.
        controller.Move(moveDirection * Time.deltaTime);
        if (controller.transform.position.z != 0)
        {
            // Pushing z back to 0 keeps the hero on the level's plane after Move.
            controller.transform.position += new Vector3(0, 0, -controller.transform.position.z);
        }
    }

    public void KillHero()
	{
        stepSound.Stop();
        animator.SetInteger(PlayerAnimationHelper.StateName, PlayerAnimationHelper.StateValue.Died);
	}

	public void PlayFinishAnimation()
	{
        TheGame.Instance.CurrentStatus = TheGame.GameStatus.GameFinished;
        stepSound.Stop();
        animator.SetInteger(PlayerAnimationHelper.StateName, PlayerAnimationHelper.StateValue.Idel);
        // Disabling the collider child means no more contacts reach GameLogic after the finish.
        this.transform.Find("PlayerCollider").gameObject.SetActive(false);
	}
}
