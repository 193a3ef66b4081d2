/*
 * Purchase button showing a name, a currency icon loaded by cost type, and a scaled cost amount.
 * SetButton stores the click action and OnClickButton runs it. With no action set, a click does
 * nothing, and a later SetButton replaces the earlier action.
 */
using System;
using PelbeLor.Library;
using PelbeLor.Reso.Resource.Tools;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 이름, 비용 아이콘과 비용을 표시하는 구매 버튼입니다.
/// </summary>
public class CostButton : MonoBehaviour
{
    [SerializeField]
    private Text m_textName;
    [SerializeField]
    private Image m_imageCost;
    [SerializeField]
    private Text m_textCost;

    private Action m_clicked;

    public void SetName(string name)
    {
        m_textName.text = name;
    }

    public void SetCost(CostType type, double cost)
    {
        CommonLogic.EnableSprite(m_imageCost, IconSprite.Load($"cost_{(int)type}"));
        m_textCost.text = CommonLogic.ConvertScalingNumber(cost, type);
    }

    public void SetButton(Action clicked)
    {
        m_clicked = clicked;
    }

    public void OnClickButton()
    {
        if (null != m_clicked)
        {
            m_clicked();
        }
    }
}
