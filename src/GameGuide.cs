/*
 * Start does nothing once the guide is complete; otherwise it sets the guide status and finds the
 * Player-tagged hero. Update acts only in that status. Left of x 0 it shows one of two hints
 * depending on whether any finger is down. At x 0 or beyond it saves the guide as complete, shows
 * the final phrase, and a second later returns to play and hides the text.
 */
using Lean;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 第一次进入Garden时的游戏教程，英雄到达x = 0时完成
/// </summary>
public class GameGuide : MonoBehaviour
{
    public Text guideText;

    private Transform mPlayer;

    void Start()
    {
        if (TheGame.Instance.IsGuideComplete())
        {
            return;
        }

        TheGame.Instance.CurrentStatus = TheGame.GameStatus.GameGuide;
        mPlayer = GameObject.FindWithTag(GameTags.Player).transform;
    }

    void Update()
    {
        if (TheGame.Instance.CurrentStatus != TheGame.GameStatus.GameGuide)
        {
            return;
        }

        // 关卡进度从x = 0开始
        if (mPlayer.position.x >= 0)
        {
            // Changing the status at once makes later frames return early, so Invoke is scheduled
            // only once.
            TheGame.Instance.CurrentStatus = TheGame.GameStatus.GameGuideFinished;
            guideText.text = LeanLocalization.GetTranslation(GameLocalName.LocalLetsGo).Text;
            TheGame.Instance.SetGuideStatus(GameData.GuideComplete);
            Invoke("FinishGuide", 1.0f);
        }
        else
        {
            string localName = LeanTouch.Fingers.Count > 0 ? GameLocalName.LocalReleaseStop : GameLocalName.LocalTouchMove;
            guideText.text = LeanLocalization.GetTranslation(localName).Text;
        }
    }

    void FinishGuide()
    {
        TheGame.Instance.CurrentStatus = TheGame.GameStatus.GamePlaying;
        guideText.gameObject.SetActive(false);
    }
}
