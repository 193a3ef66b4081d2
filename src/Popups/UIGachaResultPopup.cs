/*
 * Lists gacha or egg hatching results as comma-joined localized names and remembers how to repeat
 * the draw. The summon overloads store a summon id with its callback, and the egg overload stores
 * the egg with its re-incubation callback. OnClickAgainButton closes the popup, then calls the
 * summon callback if one was set and otherwise the egg one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 뽑기(또는 알 부화) 결과 팝업: 결과 목록과 다시 뽑기 버튼입니다.
/// </summary>
public class UIGachaResultPopup : UIPopupBase
{
    private int m_summonId;
    private Action<int> m_selectSummonId;
    private Pet m_egg;
    private Action<Pet> m_reIncubation;

    public void DrawPopup(List<Pet> results, int summonId, Action<int> selectSummonId)
    {
        // The base DrawPopup is not called; drawResults sets a fixed gacha result title instead of
        // one taken from the popup type.
        drawResults(results.Select(x => x.data.name));
        m_summonId = summonId;
        m_selectSummonId = selectSummonId;
    }

    public void DrawPopup(List<Pet> results, Pet egg, Action<Pet> reIncubation)
    {
        drawResults(results.Select(x => x.data.name));
        m_egg = egg;
        m_reIncubation = reIncubation;
    }

    public void DrawPopup(List<Treasure> results, int summonId, Action<int> selectSummonId)
    {
        drawResults(results.Select(x => x.data.name));
        m_summonId = summonId;
        m_selectSummonId = selectSummonId;
    }

    private void drawResults(IEnumerable<string> nameKeys)
    {
        m_textTitle.text = getString("popup_title_gacharesult");
        m_textBody.text = string.Join(", ", nameKeys.Select(getString));
    }

    /// <summary>
    /// 다시 뽑기 버튼: 팝업을 닫고 같은 뽑기(또는 부화)를 다시 요청합니다.
    /// </summary>
    public void OnClickAgainButton()
    {
        // Closing comes first, so a new result popup opened by the callback does not stack on this
        // one.
        ClosePopup();
        if (null != m_selectSummonId)
        {
            m_selectSummonId(m_summonId);
        }
        else if (null != m_reIncubation)
        {
            m_reIncubation(m_egg);
        }
    }
}
