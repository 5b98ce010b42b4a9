/*
 * Snaps the chapter scroll view to whole pages. Each page gets a normalized horizontal position,
 * and Update eases the ScrollRect toward the current target whenever the user is not dragging. A
 * drag longer than a screen-scaled threshold, or a press of the next or previous button, moves the
 * target by one page, after which the page indicators and edge buttons are refreshed. The starting
 * page comes from the level number saved by the level select screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Scroll level select scene.
/// </summary>
public class ScrollLevelSelectScene : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    // scrollRect组件
    private ScrollRect scrollRect;

    // 总页数
    private int pageCount;

    // 每页对应的位置
    private float[] pageArray;

    // 控制水平方向滑动速度及动画时间
    private float speed = 8f;

    // 目标水平位置
    private float targetHorizontalPosition;

    // 用于判断是否手动拖拽选择页
    private bool isDraging;

    //开始拖动时的鼠标位置
    private float beginX;

    //开始拖动页距离多少时才滑动
    private float moveMinDistance = 300;

    // 默认当前页
    private int currentIndex = 0;

    // 下一页按钮
    private GameObject nextBtn;

    // 上一页按钮
    private GameObject prevBtn;

    // 页指示标记
    private Toggle[] indicatorToggle;

    // Use this for initialization
    void Start()
    {
        float divX = Screen.width / 2208f;
        // The 300-pixel threshold is set for a 2208-wide layout; on a 1104-wide screen it becomes
        // 150.
        moveMinDistance = moveMinDistance * divX;

        pageCount = GameObject.Find("Canvas/ChapterScrollView/Viewport/Content").transform.childCount;
        pageArray = new float[pageCount];
        for (int i = 0; i < pageCount; i++)
        {
            // With three pages the positions are 0, 0.5 and 1; a single page gets 0, which avoids
            // a division by zero.
            pageArray[i] = pageCount > 1 ? 1f / (pageCount - 1) * i : 0;
        }
        scrollRect = transform.GetComponent<ScrollRect>();

        nextBtn = GameObject.Find("Canvas/ChapterScrollView/NextChapterButton");
        prevBtn = GameObject.Find("Canvas/ChapterScrollView/PrevChapterButton");

        indicatorToggle = new Toggle[pageCount];
        for (int i = 0; i < indicatorToggle.Length; i++)
        {
            // One toggle, named Toggle_0, Toggle_1 and so on, is expected per page.
            indicatorToggle[i] = GameObject.Find(string.Format("Canvas/ChapterScrollView/Indicator/Toggle_{0}",i)).GetComponent<Toggle>();
        }

        // Integer division maps the saved level number to its chapter, so level 10 with 8 levels
        // per chapter opens page 1.
        currentIndex = GamePlayerPrefs.GetInt("GameCurrentLevelNum")/GameData.ChapterPerLevelCount;
        scrollRect.horizontalNormalizedPosition = targetHorizontalPosition = pageArray[currentIndex];
        SwitchIndicatorToggle();
        HideScrollButton();
    }

    void Update()
    {
        if (!isDraging)
        {
            // Each frame closes part of the remaining gap, scaled by frame time, so the motion
            // slows as it nears the page.
            scrollRect.horizontalNormalizedPosition = Mathf.Lerp(scrollRect.horizontalNormalizedPosition, targetHorizontalPosition, Time.deltaTime * speed);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDraging = true;
        beginX = eventData.pressPosition.x;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDraging = false;
        int targetIndex = currentIndex;
        float endX = eventData.position.x;
        // Swiping left by more than the threshold goes forward and swiping right goes back, at
        // most one page per drag; from 800 to 500 with a 150 threshold, the view moves to the next
        // page.
        if (beginX - endX > moveMinDistance)
        {
            targetIndex ++;
        }
        if (endX - beginX > moveMinDistance)
        {
            targetIndex --;
        }

        // Clamping keeps the index in range on the first and last pages.
        targetIndex = targetIndex < 0 ? 0 : targetIndex;
        targetIndex = targetIndex >= pageCount ? (pageCount - 1) : targetIndex;
        targetHorizontalPosition = pageArray[targetIndex];
        currentIndex = targetIndex;
        SwitchIndicatorToggle();
        HideScrollButton();
    }

    /// <summary>
    /// Next the page.
    /// </summary>
    public void NextChapterLevel()
    {
        SoundManager.Instance.PlayClickSound();
        if (currentIndex < pageArray.Length - 1)
        {
            // Clearing the drag flag makes Update resume easing toward the new page.
            isDraging = false;
            currentIndex++;
            targetHorizontalPosition = pageArray[currentIndex];
            HideScrollButton();
            SwitchIndicatorToggle();
        }
    }
    
    /// <summary>
    /// Previous the page.
    /// </summary>
    public void PrevChapterLevel()
    {
        SoundManager.Instance.PlayClickSound();
        if (currentIndex > 0)
        {
            isDraging = false;
            currentIndex--;
            targetHorizontalPosition = pageArray[currentIndex];
            HideScrollButton();
            SwitchIndicatorToggle();
        }
    }

    /// <summary>
    /// 更新页面指示
    /// </summary>
    private void SwitchIndicatorToggle()
    {
        for (int i = 0; i < indicatorToggle.Length; i++)
        {
            if (i == currentIndex)
            {
                indicatorToggle[i].isOn = true;
            }else{
                indicatorToggle[i].isOn = false;
            }
        }
    }

    /// <summary>
    /// 隐藏滚动按钮
    /// </summary>
    private void HideScrollButton()
    {
        nextBtn.SetActive(true);
        prevBtn.SetActive(true);

        // The previous button is hidden on the first page and the next button on the last; with
        // one page, both are hidden.
        if (currentIndex == 0)
        {
            prevBtn.SetActive(false);
        }

        if (currentIndex == pageArray.Length - 1)
        {
            nextBtn.SetActive(false);
        }
    }
}
