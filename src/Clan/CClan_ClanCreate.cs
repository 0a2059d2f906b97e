/*
 * Builds and submits a clan-creation form. The join, location and frequency dropdowns are filled
 * from CGameInfo_Clan once, on Start or on the first Open. OnCreateEmblem fetches the emblem
 * catalogue from the server, splits it into background and symbol lists for the emblem window, and
 * opens that window through a coroutine. OnCreate checks that a name and both emblem parts are
 * chosen, and then RequestClanCreate sends the form. ReceiveCreateClan shows one message for each
 * result status and reloads the clan root only on success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Pb;

namespace Clan
{
	public class CClan_ClanCreate : CClan_BaseFrame
	{
		[SerializeField]
		private InputField m_ClanNameField = null;

		[SerializeField]
		private InputField m_ClanMottoField = null;

		[SerializeField]
		private Dropdown m_JoinDropdown = null;

		[SerializeField]
		private Dropdown m_LocationDropdown = null;

		[SerializeField]
		private Dropdown m_FrequencyDropdown = null;

		[SerializeField]
		private CUICmnMessageWin createEmblemWindow;

		[SerializeField]
		private Text createPriceLabel;

		/// <summary>
		/// Guards Initialize so the options are built only once. A second run would rebuild them
		/// and reset the location to index 12, losing the player's choices on reopen.
		/// </summary>
		private bool m_Initialize = false;
		/// <summary>
		/// IsFirst and listCount together decide whether OnCreateEmblem asks the server for the
		/// emblem list again.
		/// </summary>
		private bool IsFirst;     
		private int  listCount;
		private int  clanCreatePrice;

		public void SetClanCreatePrice( int inPrice )
		{
			this.clanCreatePrice = inPrice;
			
			// The "#,0" format groups thousands and drops decimals, so 12000 is shown as "12,000"
			// using the current culture's separator.
			this.createPriceLabel.text = this.clanCreatePrice.ToString( "#,0" );
		}

		public void Start()
		{
			//============================================================================
			// 内容の構築
			//============================================================================

			this.Initialize();
		}

		protected void Initialize()
		{
			if (this.m_Initialize == true)
			{
				return;
			}

			if (this.m_JoinDropdown)
			{
				this.m_JoinDropdown.ClearOptions();

				List<string> options = new List<string>();
				for (int i = 0; i < CGameInfo_Clan.GetRequirementStringNum(); i++)
				{
					options.Add(CGameInfo_Clan.GetRequirementString(i));
				}
				this.m_JoinDropdown.AddOptions(options);
			}

			if (this.m_LocationDropdown)
			{
				this.m_LocationDropdown.ClearOptions();

				List<string> options = new List<string>();
				// Location texts are looked up starting from 1, so dropdown index i holds location
				// i + 1. RequestClanCreate adds the 1 back when it sends the form.
				for (int i = 0; i < CGameInfo_Clan.GetLocationStringNum(); i++)
				{
					options.Add(CGameInfo_Clan.GetLocationString(i + 1));
				}
				this.m_LocationDropdown.AddOptions(options);

				// This is set after AddOptions so that index 12 exists. Unless the player changes
				// it, it is sent as place 13.
				this.m_LocationDropdown.value = 12;
			}

			if (this.m_FrequencyDropdown)
			{
				this.m_FrequencyDropdown.ClearOptions();

				List<string> options = new List<string>();
				for (int i = 0; i < CGameInfo_Clan.GetFrequencyStringNum(); i++)
				{
					options.Add(CGameInfo_Clan.GetFrequencyString(i));
				}
				this.m_FrequencyDropdown.AddOptions(options);
			}

			this.m_Initialize = true;
		}

		public override void Open()
		{
			this.Initialize();

			base.Open();
		}

		public override void SetData(Hashtable data)
		{

		}

		/// <summary>
		/// 作成ボタン.
		/// </summary>
		public void OnCreate()
		{
			if (!this.m_ClanNameField)
			{
				return;
			}

			// Only an exactly empty name is caught here. Any other text goes to the server, and
			// ReceiveCreateClan handles the server's status codes.
			if (this.m_ClanNameField.text == string.Empty )
			{
				this.OpenCommonWindowOk( "クラン名を入力して下さい。",
										 () =>
				                         {                       
                                        
				                         });
				return;
			}

			// An id of 0 in the preview means that part has not been picked yet. Both the
			// background and the symbol must be non-zero.
			if( this.createEmblemWindow.GetComponent<ClanEmblemPreviewManager>().MainIconId==0 || this.createEmblemWindow.GetComponent<ClanEmblemPreviewManager>().BgIconId==0 ){
				
				this.OpenCommonWindowOk( "エンブレムの設定が完了していません。\n背景、シンボル両方設定してください。",
				                         () =>
				                         {
											
				                         });
			
				return;
			}
			
			this.RequestClanCreate();
		}

		//エンブレム編集画面を表示	
		public void OnCreateEmblem()
		{
			// listCount stays 0 until a non-empty reply arrives. A failed, empty or still-pending
			// fetch is therefore sent again on the next click.
			if( !IsFirst || listCount<=0  )
			{
				IsFirst = true;
				// リスト作成
				PBClanEmblemList request = new PBClanEmblemList();
				StartCoroutine(this.RequestServerAccess( request,
				(object obj) => 
				{ 
					this.ReceiveEmblemList(obj); 
				},
				() => 
				{ 
					this.FailedReceiveEmblemList(); 
	    		}
	    		)); 			
	    	}

			// The window opens at once without waiting for the list. Its lists are filled in
			// whenever ReceiveEmblemList runs.
			OpenCreateEmblemWindowOk( "Create Emblem" ,
			( ) =>
			{
			} );
		}


		protected void FailedReceiveEmblemList()
		{
			Debug.Log ("ConectFailed");
		}
		

		protected void ReceiveEmblemList(object obj)
		{
			PBClanEmblemListResp respons = obj as PBClanEmblemListResp;

			// An empty catalogue returns before the window's lists are set, so they keep their
			// earlier contents.
			listCount = respons.ClanEmblems.Count;
			if( listCount <=0 )
			{
				Debug.Log ( "内容物がありません" );
				return;
			}
			
			List<ClanEmblemNode> list   	 = new List<ClanEmblemNode>();
			List<ClanEmblemNode> bgList = new List<ClanEmblemNode>();
			
			for( int i=0 ; i< listCount;i++ )
			{
				ClanEmblemNode node = new ClanEmblemNode();
				node.SetData ( (int)respons.ClanEmblems[i].Type , respons.ClanEmblems[i].EmblemId , respons.ClanEmblems[i].IconPath ,
				               (int)respons.ClanEmblems[i].possession_type, respons.ClanEmblems[i].ShopId );
				
				// Type 1 entries are backgrounds, and every other type goes into the symbol list.
				if( node.Type == 1 )
				{
					bgList.Add( node );
				}else
				{
					list.Add( node );
				}
			}

			this.createEmblemWindow.GetComponent<ClanEmblemNodeList>().SetBgList(bgList);
			this.createEmblemWindow.GetComponent<ClanEmblemNodeList>().SetEmblemList(list);
		}	


		/// <summary>
		/// クランの作成.
		/// </summary>
		protected void RequestClanCreate()
		{
			PBCreateClan request = new PBCreateClan();

			if (this.m_ClanNameField)
			{
				request.Name = this.m_ClanNameField.text;
			}
			if (this.m_ClanMottoField)
			{
				request.Motto = this.m_ClanMottoField.text;
			}

			if (this.m_LocationDropdown)
			{
				// Undoes the offset from Initialize, so index 0 becomes Place 1. The requirement
				// and frequency dropdowns were built from 0, so their index is cast as it is.
				request.place = (PBCreateClan.Place)(this.m_LocationDropdown.value + 1);
			}
			if (this.m_JoinDropdown)
			{
				request.requirement = (PBCreateClan.Requirement)this.m_JoinDropdown.value;
			}
			if (this.m_FrequencyDropdown)
			{
				request.frequency = (PBCreateClan.Frequency)this.m_FrequencyDropdown.value;
			}

			request.Emblem = new PBCreateClan.ClanEmblem();
			// The emblem ids come from the preview, which OnCreate has already checked to be
			// non-zero.
			request.Emblem.MainEmblemId = this.createEmblemWindow.GetComponent<ClanEmblemPreviewManager>().MainIconId;
			request.Emblem.BgEmblemId   = this.createEmblemWindow.GetComponent<ClanEmblemPreviewManager>().BgIconId;

			StartCoroutine(this.RequestServerAccess(request,
				(obj) =>
				{
					this.ReceiveCreateClan(obj);
				},
				() =>
				{
					this.FailedCreateClan();
				}
			));
		}

		protected void FailedCreateClan()
		{

		}

		protected void ReceiveCreateClan(object obj)
		{
			PBCreateClanResp respons = obj as PBCreateClanResp;
			switch (respons.status)
			{
				case PBCreateClanResp.Status.SUCCESS:
					{
						// Only the success case moves on. The OK callback reloads the clan root
						// after the player dismisses the message.
						this.OpenCommonWindowOk("クランを作成しました。クランページに移動します。",
							() =>
							{
								// コールバックで、移動する
								CGameInfo_Clan.ReloadClanRoot();
							}
						);
						break;
					}
				case PBCreateClanResp.Status.ERROR_NAME_OVERLAP:
					{
						this.OpenCommonWindowOk("その名前のクランは存在しています。\n違うクラン名に変更してください。",
							() =>
							{

							}
						);
						break;
					}
				case PBCreateClanResp.Status.ERROR_CREATE:
					{
						this.OpenCommonWindowOk("クランの作成に失敗しました。",
							() =>
							{

							}
						);
						break;
					}
				case PBCreateClanResp.Status.ERROR_NG_WORD_MATCH_FOR_NAME:
					{
						this.OpenCommonWindowOk("入力されたクラン名に不適切な文が含まれています。\nクラン名を変更してください。", 
							() =>
							{

							}
						);
						break;
					}
				case PBCreateClanResp.Status.ERROR_NG_WORD_MATCH_FOR_MOTTO:
					{
						this.OpenCommonWindowOk("入力されたモットーに不適切な文が含まれています。\nモットーを変更してください。",
							() =>
							{

							}
						);
						break;
					}
				case PBCreateClanResp.Status.ERROR_MAX_SIZE_FOR_NAME:
					{
						this.OpenCommonWindowOk("入力されたクラン名が長すぎます。\nクラン名を変更してください。",
							() =>
							{

							}
						);
						break;
					}
				case PBCreateClanResp.Status.ERROR_MAX_SIZE_FOR_MOTTO:
					{
						this.OpenCommonWindowOk("入力されたモットーが長すぎます。\nモットーを変更してください。",
							() =>
							{

							}
						);
						break;
					}
				case PBCreateClanResp.Status.ERROR_CLAN_NAME_NOT_FOUND:
					{
						this.OpenCommonWindowOk("クラン名が入力されていません。\nクラン名を入力してください。",
							() =>
							{

							}
						);
						break;
					}
				case PBCreateClanResp.Status.ERROR_DONT_HAVE_ENOUGH_MEDAL:
					{
						this.OpenCommonWindowOk("設立に必要なMedalが足りません。",
							() =>
							{

							}
						);
						break;
					}
			}
		}

		protected IEnumerator OpenWindowInternal(string message, CUICmnMessageWin.EButtonSet buttonset, Action<int> callback)
		{
			// Without the window, nothing is shown and the callback is never called.
			if (!this.createEmblemWindow)
			{
				yield break;
			}

			// 簡易初期化
			this.createEmblemWindow.IsVisible = true;
			this.createEmblemWindow.SetMessageText(0, message);
			this.createEmblemWindow.SetMessageText(1, string.Empty);
			this.createEmblemWindow.ButtonSet = buttonset;
			// Any button closes the window. The caller's callback runs only once Close reports
			// completion, and the window is hidden after that.
			this.createEmblemWindow.OnButtonClickCallback = (int buttonId) =>
			{
				this.createEmblemWindow.Close(() =>
				{
					callback(buttonId);
					this.createEmblemWindow.IsVisible = false;
				});
			};

			this.createEmblemWindow.Open();

			// 開ききるまで待つ
			while (this.createEmblemWindow.WindowState != CUICmnMessageWin.EWindowState.Opened)
			{
				yield return null;
			}
		}

		/// <summary>
		/// OK ウィンドウを表示する.
		/// </summary>
		public void OpenCreateEmblemWindowOk(string message, Action okCallback)
		{
			// The button id is discarded, so okCallback runs for whichever button is pressed.
			StartCoroutine(this.OpenWindowInternal(message, CUICmnMessageWin.EButtonSet.Ok,
				(int buttonId) =>
				{
					okCallback();
				}
			));
		}
	}
}
