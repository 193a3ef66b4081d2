/*
 * Shows one mail entry. SetPostInfo fills in a reward icon, amount, title and message from either
 * of two post record shapes, and remembers the row index. setIcon picks the reward sprite by cost
 * type, from data tables, fixed resource paths or serialized sprites. When the reward button is
 * clicked, the stored index is handed to the callback set by SetSelectedEvent.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;

using SPASProtocol;

using PelbeLor.Library;

public class UIPostCell : MonoBehaviour {

	// \n SerializeField \n //

	[SerializeField] Image m_imageBackground;
	[SerializeField] Image m_imageReward;
	[SerializeField] List<Sprite> m_spriteListCostType;
	[SerializeField] Sprite       m_spriteCostType89;
	[SerializeField] Text m_textReward;
	[SerializeField] Text m_textTitle;
	[SerializeField] Text m_textMessage;
	[SerializeField] Button m_buttonEnable;

	// \n private \n //

	private Action<int> m_selected;
	/// <summary>
	/// Set by SetPostInfo and passed unchanged to m_selected when the button is clicked.
	/// </summary>
	private int m_index;

	// \n public \n //

	public void SetBackgroundSprite(Sprite sprite)
	{
		CommonLogic.EnableSprite(m_imageBackground, sprite);
	}

	public void SetSelectedEvent(Action<int> selected)
	{
		m_selected = selected;
	}

	public void SetPostInfo(int index, DSClientData.PostInfo info)
	{
		m_index = index;
		// A missing reward goes through setIcon with type 0, which hides the icon and clears the
		// amount text.
		if (info.rewardInfo != null)
		{
			setIcon(info.rewardInfo.costType, info.rewardInfo.id, info.rewardInfo.amount);
		}
		else
			setIcon(0, 0, 0);

		// Each flag decides whether its key is looked up in the string table or shown as literal
		// text.
		m_textTitle.text = info.titleUseStringKey ? TMonoSingleton<LogicDataManager>.Instance.StringBagStorage.GetString(info.titleKey) : info.titleKey;
		m_textMessage.text = info.messageUseStringKey ? TMonoSingleton<LogicDataManager>.Instance.StringBagStorage.GetString(info.messageKey) : info.messageKey;
	}

	public void SetPostInfo(int index, PostInfo info)
	{
		m_index = index;
		if (info.Reward != null)
		{
			setIcon(info.Reward.RewardType, info.Reward.TypeID, info.Reward.Amount, info.Reward.Param);
		}
		else
			setIcon(0, 0, 0);

		// When a type field equals 2, that field is looked up in the string table; any other value
		// shows it as written.
		var sendName = info.SenderType == 2 ? TMonoSingleton<LogicDataManager>.Instance.StringBagStorage.GetString(info.Sender) : info.Sender;
		var title = info.TitleType == 2 ? TMonoSingleton<LogicDataManager>.Instance.StringBagStorage.GetString(info.Title) : info.Title;
		var message = info.MessageType == 2 ? TMonoSingleton<LogicDataManager>.Instance.StringBagStorage.GetString(info.Message) : info.Message;

		// A null or empty sender leaves the title alone; otherwise the sender is prefixed in
		// brackets inside a rich-text color tag.
		m_textTitle.text = string.IsNullOrEmpty(sendName) ? title : string.Format("<color=#FF4B4BFF>[{0}] </color>{1}", sendName, title);
		m_textMessage.text = message;
	}

	void setIcon(int type, int id, double amount, string unitString = "")
	{
		if(type != 0)
		{
			var castType = (CostType)type;

			if(castType == CostType.kPet)
			{
				PetData petData;

				// Pet, treasure and passive rewards look up the id in their data tables and load
				// the icon from Resources under Icon/; an unknown id hides the image.
				if(TMonoSingleton<LogicDataManager>.Instance.PetDataStorage.PetDataDict.TryGetValue(id, out petData))
				{
					CommonLogic.EnableSprite(m_imageReward, Resources.Load<Sprite>(string.Format("Icon/{0}", petData.portrait)));
				}
				else
				{
					CommonLogic.DisableSprite(m_imageReward);
				}
			}
			else if(castType == CostType.kTreasure)
			{
				TreasureData treasureData;
				
				if(TMonoSingleton<LogicDataManager>.Instance.TreasureDataStorage.TreasureDataDict.TryGetValue(id, out treasureData))
				{
					CommonLogic.EnableSprite(m_imageReward, Resources.Load<Sprite>(string.Format("Icon/{0}", treasureData.icon)));
				}
				else
				{
					CommonLogic.DisableSprite(m_imageReward);
				}
			}
			else if(castType == CostType.kPassive)
			{
				PassiveData passiveData;
				
				if(TMonoSingleton<LogicDataManager>.Instance.PassiveDataStorage.PassiveDataDict.TryGetValue(id, out passiveData))
				{
					CommonLogic.EnableSprite( m_imageReward, Resources.Load<Sprite>(string.Format("Icon/{0}", passiveData.icon)));
				}
				else
				{
					CommonLogic.DisableSprite(m_imageReward);
				}
			}
			else if(castType == CostType.kReviveTicket)
			{
				CommonLogic.EnableSprite(m_imageReward, Resources.Load<Sprite>("Icon/etc/icon_reviveticket"));
			}
			else if(castType == CostType.kSkipADTicket)
			{
				CommonLogic.EnableSprite(m_imageReward, Resources.Load<Sprite>("Icon/item/p_escroll1"));
			}
			else if(castType == CostType.kGradeUpStonePackage)
			{
				CommonLogic.EnableSprite(m_imageReward, m_spriteCostType89);
			}
			else if ((int)castType - 1 < m_spriteListCostType.Count)
			{
				CommonLogic.EnableSprite(m_imageReward, m_spriteListCostType[(int)castType - 1]);
			}
			else
			{
				CommonLogic.DisableSprite(m_imageReward);
			}

			// Without a unit string, amounts of 1 or less show no text, so a single item shows
			// only its icon. With a unit string, the amount is scaled by the unit's value and
			// formatted without the cost type.
			if (string.IsNullOrEmpty(unitString))
			{
				// 사용자가 지정한 언어에 따라 필요한 화폐단위
				m_textReward.text = amount > 1 ? CommonLogic.ConvertScalingNumber(amount, castType) : string.Empty;
			}
			else
			{
				var buffedAmount = amount * CommonLogic.ConvertAlphabetUnitStringToDoubleValue(unitString);

				// 스케일 화폐 단위
				m_textReward.text = CommonLogic.ConvertScalingNumber(buffedAmount);
			}
		}
		else
		{
			CommonLogic.DisableSprite(m_imageReward);
			m_textReward.text = string.Empty;
		}
	}

	public void OnClickGetRewardButton()
	{
		// The sound plays before the callback, and it plays even when no callback has been set.
		TMonoSingleton<SoundManager>.Instance.PlaySFX(DSAudioClipBox.GetAudioClip(AudioClipType.bt_activeSkill));

		if (m_selected != null)
			m_selected(m_index);
	}
}
