using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 하단 툴팁: 주어진 x 위치에 문구를 보여주고 몇 초 뒤 숨깁니다.
/// </summary>
public class BottomToolTip : MonoBehaviour
{
    // 툴팁이 보이는 시간(초).
    private const double kShowSeconds = 3;

    [SerializeField]
    private Text m_textTip;

    private DateTime m_hideTime;

    private void Awake()
    {
        // 비활성으로 놓인 툴팁은 ShowTip 안의 SetActive(true)에서 깨어나므로, 그때는 숨기지 않습니다.
        if (default(DateTime) == m_hideTime)
        {
            gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        if (ClientTimeManager.Instance.UtcTime >= m_hideTime)
        {
            gameObject.SetActive(false);
        }
    }

    public void ShowTip(float x, string tip)
    {
        m_textTip.text = tip;
        RectTransform rectTransform = (RectTransform)transform;
        rectTransform.anchoredPosition = new Vector2(x, rectTransform.anchoredPosition.y);
        m_hideTime = ClientTimeManager.Instance.UtcTime.AddSeconds(kShowSeconds);
        gameObject.SetActive(true);
    }
}
