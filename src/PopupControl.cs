/*
 * Keeps at most one named pop-up open under POPUP_ROUTE, loading each one by name from Resources.
 * Every public pop-up method sets GameManager.popup and calls MovePopup, which maps that enum to a
 * prefab name and passes it to PopupCreation. PopupCreation toggles: the same name closes the open
 * pop-up, and another name replaces it. POPUP_OBJ and GameManager.popup are the shared state, and
 * PopupCreation and PopupDestroy keep them in step.
 */
using UnityEngine;

/// <summary>
/// 팝업
/// </summary>
public class PopupControl : MonoBehaviour
{

	private static PopupControl _Instance;
	/// <summary>
	/// Holds the loaded prefab only between loading and instantiation, and is cleared whenever a
	/// pop-up closes.
	/// </summary>
	private GameObject LoadPopup;
	/// <summary>
	/// 팝업들이 생성 될 부모 오브젝트(UIRoot의 자식오브젝트임)
	/// </summary>
	public GameObject POPUP_ROUTE;
	/// <summary>
	/// The one tracked pop-up instance, or null when none is open. Its name is the prefab name,
	/// which the toggle compares against.
	/// </summary>
	public GameObject POPUP_OBJ;

	/// <summary>
	/// Instance정의
	/// </summary>
	/// <value>The instance.</value>
	public static PopupControl Instance
	{
		get
		{
			if(_Instance == null)
			{
				// The instance is cached after the first lookup and is null if no PopupControl is
				// in the scene.
				_Instance = FindObjectOfType(typeof(PopupControl)) as PopupControl;
			}
			return _Instance;
		}
	}

	/// <summary>
	/// 팝업 생성 및 삭제
	/// 동일한 팝업 오브젝트가 이미 생성되어 있을시 삭제, 아니면 생성
	/// </summary>
	/// <param name="name">Name.</param>
	public void PopupCreation (string name)
	{
		if(POPUP_OBJ == null)
		{
			// If the prefab is missing or POPUP_ROUTE is null, POPUP_OBJ stays null and nothing
			// else happens.
			LoadPopup = Resources.Load("Prefab/PopupPrefab/" + name) as GameObject;
			if(LoadPopup != null && POPUP_ROUTE != null)
			{
				POPUP_OBJ = NGUITools.AddChild(POPUP_ROUTE, LoadPopup);
				POPUP_OBJ.name = name;
			}
		}
		else
		{
			// Unity's Destroy takes effect only after the current frame's update, so
			// POPUP_OBJ.name can still be read below.
			Destroy(POPUP_OBJ);
			LoadPopup = null;
			if(POPUP_OBJ.name == name)
			{
				POPUP_OBJ = null;
				GameManager.popup = Popup.Nothing;
			}
			else
			{
				POPUP_OBJ = null;
				// With POPUP_OBJ already cleared, the recursive call takes the create branch, so
				// the recursion goes only one level deep.
				PopupCreation(name);
			}
		}
	}

	/// <summary>
	/// 팝업 생성 스위치문
	/// </summary>
	public void MovePopup ()
	{
		
		// Popup.Nothing matches no case, so in that state nothing opens or closes.
		switch(GameManager.popup)
		{
			case Popup.BasePopup:
			{
				PopupCreation("BasePopup");
				break;
			}
			case Popup.SelectPopup:
			{
				PopupCreation("SelectPopup");
				break;
			}
			case Popup.GetItemPopup:
			{
				PopupCreation("GetItemPopup");
				break;
			}
			case Popup.CollectionPopup:
			{
				PopupCreation("CollectionPopup");
				break;
			}
			case Popup.BuyPopup:
			{
				PopupCreation("BuyPopup");
				break;
			}
			case Popup.ExitPopup:
			{
				PopupCreation("ExitPopup");
				break;
			}
			case Popup.ExceptionPopup:
			{
				PopupCreation("ExceptionPopup");
				break;
			}
			case Popup.BackPopup:
			{
				PopupCreation("BackPopup");
				break;
			}
			case Popup.OptionPopup:
			{
				PopupCreation("OptionPopup");
				break;
			}
			case Popup.AutoEnchantPopup:
			{
				PopupCreation("AutoEnchantPopup");
				break;
			}
			case Popup.FrameBuyPopup:
			{
				PopupCreation("FrameBuyPopup");
				break;
			}
			case Popup.ItemDestroyPopup:
			{
				PopupCreation("ItemDestroyPopup");
				break;
			}
			case Popup.ReviewPopup:
			{
				PopupCreation("ReviewPopup");
				break;
			}
			case Popup.DefaultPopup:
			{
				PopupCreation("DefaultPopup");
				break;
			}
			case Popup.FeverPopup:
			{
				PopupCreation("FeverPopup");
				break;
			}
			case Popup.BoxRemandPopup:
			{
				PopupCreation("BoxRemandPopup");
				break;
			}
			case Popup.PromoteItemPopup:
			{
				PopupCreation("PromoteItemPopup");
				break;
			}
			case Popup.MagicBoxPopup:
			{
				PopupCreation("MagicBoxPopup");
				break;
			}
			case Popup.AttendancePopup:
			{
				PopupCreation("AttendancePopup");
				break;
			}
			case Popup.JobBuyPopup:
			{
				PopupCreation("JobBuyPopup");
				break;
			}
			case Popup.JoinGetBoxPopup:
			{
				PopupCreation("JoinGetBoxPopup");
				break;
			}
			case Popup.CouponPopup:
			{
				PopupCreation("CouponPopup");
				break;
			}
			case Popup.EtcItemBuyPopup:
			{
				PopupCreation("EtcItemBuyPopup");
				break;
			}
			case Popup.TutorialPopup:
			{
				PopupCreation("TutorialPopup");
				break;
			}
			case Popup.StroyPopup:
			{
				PopupCreation("StroyPopup");
				break;
			}
			case Popup.ImmediateCommitPopup:
			{
				PopupCreation("ImmediateCommitPopup");
				break;
			}
			case Popup.AdvertisingPopup:
			{
				PopupCreation("AdvertisingPopup");
				break;
			}
		}
	}

	#region 팝업 함수
	/// <summary>
	/// Every wrapper follows one pattern: set the enum, then call MovePopup. Calling the same
	/// wrapper twice closes its pop-up.
	/// </summary>
	public void BasePopup ()
	{
		GameManager.popup = Popup.BasePopup;
		MovePopup();    
	}

	public void SelectPopup ()
	{
		GameManager.popup = Popup.SelectPopup;
		MovePopup();
	}

	public void GetItemPopup ()
	{
		GameManager.popup = Popup.GetItemPopup;
		MovePopup();        
	}

	public void CollectionPopup (CollectionData _collectionData)
	{
		GameManager.popup = Popup.CollectionPopup;
		MovePopup();
		// This must come after MovePopup so the newly created CollectionPopupSc exists for its
		// Instance lookup.
		CollectionPopupSc.Instance.SetCollectionPopup(_collectionData);
	}

	public void BuyPopup ()
	{
		GameManager.popup = Popup.BuyPopup;
		MovePopup();        
	}

	public void ExitPopup ()
	{
		GameManager.popup = Popup.ExitPopup;
		MovePopup();       
	}

	public void ExceptionPopup ()
	{
		GameManager.popup = Popup.ExceptionPopup;
		MovePopup();      
	}

	public void BackPopup ()
	{
		GameManager.popup = Popup.BackPopup;
		MovePopup();     
	}

	public void OptionPopup ()
	{
		GameManager.popup = Popup.OptionPopup;
		MovePopup();       
	}

	public void AutoEnchantPopup ()
	{
		GameManager.popup = Popup.AutoEnchantPopup;
		MovePopup();       
	}

	public void FrameBuyPopup ()
	{
		GameManager.popup = Popup.FrameBuyPopup;
		MovePopup();     
	}

	public void ItemDestroyPopup ()
	{
		GameManager.popup = Popup.ItemDestroyPopup;
		MovePopup();     
	}

	public void ReviewPopup ()
	{
		GameManager.popup = Popup.ReviewPopup;
		MovePopup();
	}

	public void DefaultPopup ()
	{
		GameManager.popup = Popup.DefaultPopup;
		MovePopup();
	}

	public void FeverPopup ()
	{
		GameManager.popup = Popup.FeverPopup;
		MovePopup();
	}

	public void BoxRemandPopup ()
	{
		GameManager.popup = Popup.BoxRemandPopup;
		MovePopup();
	}

	public void PromoteItemPopup ()
	{
		GameManager.popup = Popup.PromoteItemPopup;
		MovePopup();
	}

	public void MagicBoxPopup ()
	{
		GameManager.popup = Popup.MagicBoxPopup;
		MovePopup();
	}

	public void AttendancePopup ()
	{
		GameManager.popup = Popup.AttendancePopup;
		MovePopup();
	}

	public void JobBuyPopup ()
	{
		GameManager.popup = Popup.JobBuyPopup;
		MovePopup();
	}

	public void JoinGetBoxPopup (int GetBox)
	{
		GameManager.popup = Popup.JoinGetBoxPopup;
		MovePopup();
		// Uses the same ordering as CollectionPopup: create the pop-up first, then pass GetBox to
		// it.
		JoinGetBoxPopupSc.Instance.SetInfo(GetBox);
	}

	public void CouponPopup ()
	{
		GameManager.popup = Popup.CouponPopup;
		MovePopup();
	}

	public void EtcItemBuyPopup ()
	{
		GameManager.popup = Popup.EtcItemBuyPopup;
		MovePopup();
	}

	public void TutorialPopup ()
	{
		GameManager.popup = Popup.TutorialPopup;
		MovePopup();        
	}

	public void StroyPopup ()
	{
		GameManager.popup = Popup.StroyPopup;
		MovePopup();        
	}

	public void ImmediateCommitPopup ()
	{
		GameManager.popup = Popup.ImmediateCommitPopup;
		MovePopup();
	}

	public void BGChangePopup ()
	{
		// Adds a pop-up without going through POPUP_OBJ, so it does not toggle or replace the open
		// pop-up, and PopupDestroy cannot close it.
		NGUITools.AddChild(POPUP_ROUTE, Resources.Load("Prefab/PopupPrefab/BGChangePopup") as GameObject);
	}

	public void AdvertisingPopup ()
	{
		GameManager.popup = Popup.AdvertisingPopup;
		MovePopup();
	}
	#endregion

	/// <summary>
	/// 팝업 삭제(기본값 Nothing으로 설정)
	/// </summary>
	public void PopupDestroy ()
	{
		// Does nothing when no pop-up is open. Otherwise it clears both tracked fields and sets
		// GameManager.popup to Nothing, so the next creation starts fresh.
		if (POPUP_OBJ != null)
		{
			Destroy(POPUP_OBJ);
			LoadPopup = null;
			POPUP_OBJ = null;
			GameManager.popup = Popup.Nothing;
		}        
	}
}
