using System;
using UnityEngine;

/// <summary>
/// 탭 선택 상태: 탭을 선택하면 TabChanged(인덱스, 갱신 여부)를 알립니다.
/// </summary>
public class TabView : MonoBehaviour
{
    public event Action<int, bool> TabChanged;

    public int CurrentActiveTabIndex { get; private set; }

    public void SelectTab(int index, bool refresh = false)
    {
        CurrentActiveTabIndex = index;
        if (null != TabChanged)
        {
            TabChanged(index, refresh);
        }
    }
}
