/*
 * Runs the in-game store: diamond packs are bought with real money through the native billing
 * plugin, while gold and orbs are bought with diamonds. For diamonds, a PurchaseDIA method stores
 * the pack size in _diaVal and shows a popup. DiaProcessing maps that size to a slot in m_products
 * and starts the purchase. The plugin's transaction event posts the purchased receipt to a
 * validation server, and CallbackValidation then grants either the diamonds or the starter pack,
 * chosen by GameData.Instance._starterChk. Gold and orb packs follow a two-step order: a Purchase
 * method computes the amount into shared fields, and the matching Processing method spends the
 * diamonds.
 */
using System.Collections.Generic;
using System.Collections;

using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;
using MiniJSON;

using UnityEngine;
using WWW = UnityEngine.WWW;

/// <summary>
/// Start must run before any buy call, because m_products is only filled there.
/// </summary>
public class PurchaseManager : MonoBehaviour
{
	public GameObject _goldPop;
	public UILabel _goldText;

	public GameObject _orbPop;
	public UILabel _orbText;

	public GameObject _diaPop;
	public UILabel _diaText;

	/// <summary>
	/// The pack size picked by the last Purchase call. GoldProcessing, OrbProcessing, DiaProcessing
	/// and ProcessingBuy read these values, so each confirm step trusts the value set when its
	/// popup was opened.
	/// </summary>
	public int _goldVal;
	public int _orbVal;
	public int _diaVal;

	public int m_productIter;

	/// <summary>
	/// Overlay shown while a store transaction is pending. DiaProcessing and BuyForStarter switch
	/// it on, and the success, cancel and starter-close paths switch it off.
	/// </summary>
	public GameObject _purchaseBGObj;

	#region Member
	/// <summary>
	/// Product list taken from the plugin settings in Start. DiaProcessing and BuyForStarter pick
	/// items by fixed positions 0 to 7, so the order of products in the settings decides what each
	/// button buys.
	/// </summary>
	BillingProduct[] m_products;
	bool m_productRequestFinished;

	/// <summary>
	/// Log buffer for billing events. AddNewResult empties it and AppendResult adds to it, and
	/// DidFinishProductsRequestEvent prints it line by line.
	/// </summary>
	List<string> m_results = new List<string>();
	#endregion

	/// <summary>
	/// Gold or orb amount worked out when a popup opens. GoldProcessing or OrbProcessing later adds
	/// it to the player's total unchanged.
	/// </summary>
	long realPurchaseValue;

	public bool _starter;
	/// <summary>
	/// Selects the starter pack. A value of 0 uses m_products[5] with GetStarterPurchased, and 1
	/// uses m_products[7] with GetStarterPurchased2. Any other value buys and grants nothing.
	/// </summary>
	public int _StarTerNum;

	public RewardMN _rewardMN;

	/// <summary>
	/// Registers this instance on the GameData singleton, which is how other components reach the
	/// store.
	/// </summary>
	void Awake()
	{
		GameData.Instance._purchaseMN = this;
	}

	// Use this for initialization
	void Start ()
	{
		// The product request is sent with the products configured in the plugin settings, and the
		// array is kept for index lookups in later buys.
		m_products = NPSettings.Billing.Products;

		NPBinding.Billing.RequestForBillingProducts(m_products);
		
		Debug.Log(m_products);

		// These are static plugin events, so the handlers react to every products request and
		// every transaction the plugin reports, including those started by BuyProduct.
		Billing.DidFinishProductsRequestEvent += DidFinishProductsRequestEvent;
		Billing.DidReceiveTransactionInfoEvent += DidReceiveTransactionInfoEvent;
	}

	void RequestBillingProducts(BillingProduct[] _products)
	{
		NPBinding.Billing.RequestForBillingProducts(_products);
	}
	
	void RestoreCompletedTransactions()
	{
		NPBinding.Billing.RestoreCompletedTransactions();
	}
	
	void BuyProduct(string _productIdentifier)
	{
		Debug.Log(_productIdentifier);
		NPBinding.Billing.BuyProduct(_productIdentifier);
	}
	
	bool IsProductPurchased(string _productIdentifier)
	{
		return NPBinding.Billing.IsProductPurchased(_productIdentifier);
	}
	
	void BillingProductsRequestFinishedEvent(IList _regProductsList, string _error)
	{
		if (string.IsNullOrEmpty(_error))
		{
			foreach (BillingProduct _regProduct in _regProductsList)
			{
				Debug.Log(_regProduct.ToString());
			}
		}
		else
		{
			Debug.Log("Error = " + _error);
		}
	}
	
	void TransactionFinishedEvent(IList _finishedTransactions)
	{
		_purchaseBGObj.SetActive(false);

		Debug.Log("New Transaction Event Received. Transactions Received = "+_finishedTransactions.Count);

		// Display information regarding each transaction
		foreach (BillingTransaction _transaction in _finishedTransactions)
		{
			string		_productIdentifier		    = _transaction.ProductIdentifier;
			System.DateTime		_transDateUTC		= _transaction.TransactionDateUTC;
			System.DateTime		_transDateLocal		= _transaction.TransactionDateLocal;
			string		_transactionID			    = _transaction.TransactionIdentifier;
			string		_transactionReceipt		    = _transaction.TransactionReceipt;
			eBillingTransactionState 	_transactionState		= _transaction.TransactionState;
			eBillingTransactionVerificationState _verificationState = _transaction.VerificationState;
			string      _error                      = _transaction.Error;
			string      _rawPurchaseData            = _transaction.RawPurchaseData;
			
			if (!string.IsNullOrEmpty(_error))
			{
				Debug.Log("Error Description = "+_error);
			}

			Debug.Log("Transaction State " + _transactionState);
			Debug.Log("Raw Purchase Data = " + _rawPurchaseData);

			PurchaseValidationCallback(_transactionState);
		}
	}
	
	IEnumerator PurchaseValidation(string receipt)
	{
		string sendURL = string.Format("{0}/validation/ios", GameData.Instance.serverUrl);
		
		WWWForm form = new WWWForm();
		form.AddField("Receipt", receipt);
		WWW www = new WWW(sendURL, form);
		
		yield return www;
		
		if(www.isDone)
		{
			if(www.text.Length > 1)
			{
				Dictionary<string, object> result = JSONUtility.FromJSON(www.text) as Dictionary<string, object>;

				int resultCode = System.Convert.ToInt32(result["result"]);
				if(resultCode == 10)
				{
					PurchaseValidationCallback(eBillingTransactionState.PURCHASED);
				}
				else
				{
					PurchaseValidationCallback(eBillingTransactionState.FAILED);
				}
			}
		}
		else
		{
			PurchaseValidationCallback(eBillingTransactionState.FAILED);
		}
	}
	
	// Called when a new products data request has finished
	void DidFinishProductsRequestEvent(BillingProduct[] _regProductsList, string _error)
	{
		// A null product list counts as a failed request: CancleBuy hides the overlay and shows
		// the failure message. The collected log is printed in both cases.
		AddNewResult(string.Format("Billing products request finished. Error = {0}.", _error.GetPrintableString()));
		
		// Add new information
		if (_regProductsList != null)
		{
			m_productRequestFinished	= true;
			
			AppendResult(string.Format("Totally {0} billing products information were received.", _regProductsList.Length));
			
			foreach (BillingProduct _regProduct in _regProductsList)
			{
				AppendResult(_regProduct.ToString());
			}
		}
		else
		{
			CancleBuy();
		}

		for(int i=0; i<m_results.Count; i++)
		{
			Debug.Log(m_results[i]);
		}
	}
	
	// Called when some transaction was finished.
	void DidReceiveTransactionInfoEvent(BillingTransaction[] _transactionList, string _error)
	{
		// Clear all previous results
		AddNewResult(string.Format("Billing transaction finished. Error = {0}.", _error.GetPrintableString()));
		
		// Each transaction in the list is handled on its own. Only the PURCHASED state, matched by
		// its enum name, goes on to server validation with the raw purchase data, and nothing is
		// credited here. Any other state ends the attempt: in the starter flow the flag is cleared
		// and the overlay hidden, and otherwise CancleBuy runs.
		if (_transactionList != null)
		{
			AppendResult(string.Format("Count of transaction information received = {0}.", _transactionList.Length));
			
			// Display information regarding each transaction
			foreach (BillingTransaction _transaction in _transactionList)
			{
				AppendResult("Product Identifier = " + _transaction.ProductIdentifier);
				AppendResult("Transaction State = " + _transaction.TransactionState);
				AppendResult("Verification State = " + _transaction.VerificationState);
				
				AppendResult("Transaction Date[UTC] = " + _transaction.TransactionDateUTC);
				AppendResult("Transaction Date[Local] = " + _transaction.TransactionDateLocal);
				
				AppendResult("Transaction Identifier = " + _transaction.TransactionIdentifier);
				AppendResult("Transaction Receipt = " + _transaction.TransactionReceipt);
				
				AppendResult("Error = " + _transaction.Error.GetPrintableString());
				
				Debug.Log(_transaction.TransactionState.ToString());
				Debug.Log(_transaction.VerificationState.ToString());

				if(_transaction.TransactionState.ToString() == "PURCHASED")
				{
					CheckValidation(_transaction.RawPurchaseData);

					Debug.Log(GameData.Instance._starterChk);
				}
				else
				{
					if(GameData.Instance._starterChk)
					{
						GameData.Instance._starterChk = false;
						CloseStarterBuy();
					}
					else
					{
						CancleBuy();
					}
				}
			}
		}
		else
		{
			// A null transaction list is treated like a failed transaction: the same
			// starter-or-cancel split applies.
			if(GameData.Instance._starterChk)
			{
				GameData.Instance._starterChk = false;
				CloseStarterBuy();
			}
			else
			{
				CancleBuy();
			}
		}
	}
	
	#region Extension Methods
	/// <summary>
	/// Adds a line to the current log without clearing it.
	/// </summary>
	protected void		AppendResult(string _result)
	{
		m_results.Add(_result);
	}
	
	/// <summary>
	/// Starts a fresh log, so only the latest request's lines remain.
	/// </summary>
	protected void		AddNewResult(string _result)
	{
		m_results.Clear();
		m_results.Add(_result);
	}
	#endregion

	void PurchaseValidationCallback(eBillingTransactionState _transactionState)
	{
	}

	/// <summary>
	/// Credits _diaVal diamonds once the server has confirmed the purchase. It updates and animates
	/// the diamond label, shows the success message, and hands out bonus items by pack size. For
	/// example, _diaVal 360 grants items 28, 58 and 88. Packs of 3 and 10 have no case here, so
	/// they add diamonds only. The final Save persists the change.
	/// </summary>
	public void ProcessingBuy()
	{
		_purchaseBGObj.SetActive(false);

		GameData.Instance._playerTotalDiamond += _diaVal;
				
		GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
		GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;
		
		GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
		GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT38");
		
		_diaPop.SetActive(false);


		// If the diamond store is not open, the game is unpaused and the store menu closed. If the
		// store is still open, the current time scale is left alone.
		if(!GameData.Instance._gmSt._menuMN._DiaStore.activeInHierarchy)
		{
			Time.timeScale = 1;
			GameData.Instance._gmSt._menuMN.CloseDiaStoreMenu();
		}


		Debug.Log("SAVE 21");

		// Each purchase path in this class sets _warningPass to true right before calling Save.
		GameData.Instance._warningPass = true;

		switch(_diaVal)
		{
			case 27:
				GameData.Instance._itmeMN.RewardItem(28, 99999);
				break;

			case 62:
				GameData.Instance._itmeMN.RewardItem(28, 99999);
				GameData.Instance._itmeMN.RewardItem(58, 99999);
				break;

			case 360:
				GameData.Instance._itmeMN.RewardItem(28, 99999);
				GameData.Instance._itmeMN.RewardItem(58, 99999);
				GameData.Instance._itmeMN.RewardItem(88, 99999);
				break;

			case 1000:
				GameData.Instance._itmeMN.RewardItem(28, 99999);
				GameData.Instance._itmeMN.RewardItem(58, 99999);
				GameData.Instance._itmeMN.RewardItem(88, 99999);

				GameData.Instance._itmeMN.RewardItem(115, 99999);
				GameData.Instance._itmeMN.RewardItem(116, 99999);
				GameData.Instance._itmeMN.RewardItem(117, 99999);
				break;
		}

		GameData.Instance._serialData.Save();
	}

	/// <summary>
	/// Hides the overlay and popup and shows the failure message. The game stays paused (time scale
	/// 0) while the diamond store is visible and resumes otherwise, matching the pause set by the
	/// PurchaseDIA methods.
	/// </summary>
	public void CancleBuy()
	{
		_purchaseBGObj.SetActive(false);

		if(_diaPop.activeInHierarchy)
		{
			_diaPop.SetActive(false);
		}

		GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
		GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT39");
		
		if(GameData.Instance._gmSt._menuMN._DiaStore.activeInHierarchy)
		{
			Time.timeScale = 0f;
		}
		else
		{
			Time.timeScale = 1f;
		}
	}
	
	/// <summary>
	/// Gold equals diamonds × 10000 × the current stage × _goldR. For example, at stage 5 with
	/// _goldR 1, one diamond gives 1 × 10000 × 5 × 1 = 50000 gold. _uiState 19 marks the gold popup
	/// as open.
	/// </summary>
	public void PurchaseGOLD1()
	{
		GameData.Instance._uiMN._uiState = 19;
		
		_goldVal = 1;
		realPurchaseValue = (long)(((long)(_goldVal * 10000) * GameData.Instance._gmSt._nowStage) * GameData.Instance._goldR);
		
		_goldText.text = string.Format(Localization.Get("GAMEMSG_TXT40"), _goldVal, realPurchaseValue);
		_goldPop.SetActive(true);
	}

	/// <summary>
	/// The larger gold packs apply a bonus factor before the stage multiplier: 1.05, 1.1, 1.15 and
	/// 1.2 for 10, 100, 500 and 1000 diamonds. The base is cast to long, which drops any fraction.
	/// </summary>
	public void PurchaseGOLD2()
	{
		GameData.Instance._uiMN._uiState = 19;
		
		_goldVal = 10;
		realPurchaseValue = (long)((long)(_goldVal * 10000 * 1.05f) * GameData.Instance._gmSt._nowStage * GameData.Instance._goldR);
		
		_goldText.text = string.Format(Localization.Get("GAMEMSG_TXT40"), _goldVal, realPurchaseValue);
		_goldPop.SetActive(true);
	}

	public void PurchaseGOLD3()
	{
		GameData.Instance._uiMN._uiState = 19;
		
		_goldVal = 100;
		realPurchaseValue = (long)((long)(_goldVal * 10000 * 1.1f) * GameData.Instance._gmSt._nowStage * GameData.Instance._goldR);
		
		_goldText.text = string.Format(Localization.Get("GAMEMSG_TXT40"), _goldVal, realPurchaseValue);
		_goldPop.SetActive(true);
	}

	public void PurchaseGOLD4()
	{
		GameData.Instance._uiMN._uiState = 19;
		
		_goldVal = 500;
		realPurchaseValue = (long)((long)(_goldVal * 10000 * 1.15f) * GameData.Instance._gmSt._nowStage * GameData.Instance._goldR);

		_goldText.text = string.Format(Localization.Get("GAMEMSG_TXT40"), _goldVal, realPurchaseValue);
		_goldPop.SetActive(true);
	}

	public void PurchaseGOLD5()
	{
		GameData.Instance._uiMN._uiState = 19;
		
		_goldVal = 1000;
		realPurchaseValue = (long)((long)(_goldVal * 10000 * 1.2f) * GameData.Instance._gmSt._nowStage * GameData.Instance._goldR);
		
		_goldText.text = string.Format(Localization.Get("GAMEMSG_TXT40"), _goldVal, realPurchaseValue);
		_goldPop.SetActive(true);
	}

	/// <summary>
	/// Spends _goldVal diamonds only when the balance covers the cost. Otherwise it shows the
	/// not-enough message, closes the gold store and opens the diamond store. The gold label uses
	/// thousands grouping, so 1234567 is shown as 1,234,567.
	/// </summary>
	public void GoldProcessing()
	{
		if(GameData.Instance._playerTotalDiamond >= _goldVal)
		{
			GameData.Instance._playerTotalDiamond -= _goldVal;
			GameData.Instance._playerTotalGold += realPurchaseValue;

			GameData.Instance._gmSt._uiMN._UILabelList[3].text = string.Format("{0:#,###}", GameData.Instance._playerTotalGold);
			GameData.Instance._gmSt._uiMN._UILabelList[3].GetComponent<TweenScale>().enabled = true;
			GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
			GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;

			GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
			GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT41");


			_goldPop.SetActive(false);

			Debug.Log("SAVE 20");
			GameData.Instance._warningPass = true;
			GameData.Instance._serialData.Save();
		}
		else
		{
			GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
			GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT42");

			_goldPop.SetActive(false);

			GameData.Instance._gmSt._menuMN.CloseGoldStoreMenu();
			GameData.Instance._gmSt._menuMN.OpenDiaStoreMenu();
		}
	}

	/// <summary>
	/// Returns _uiState to 2 without buying anything. The values set by the Purchase method stay in
	/// place.
	/// </summary>
	public void CloseGoldPop()
	{
		GameData.Instance._uiMN._uiState = 2;
		_goldPop.SetActive(false);
	}



	/// <summary>
	/// Orbs equal diamonds × 10 × _orbR, truncated to int. For example, with _orbR 1.5, one diamond
	/// gives (int)(10 × 1.5) = 15 orbs. The popup text computes the same expression on its own
	/// rather than reading realPurchaseValue.
	/// </summary>
	public void PurchaseORB1()
	{
		GameData.Instance._uiMN._uiState = 20;
		
		_orbVal = 1;
		_orbText.text = string.Format(Localization.Get("GAMEMSG_TXT43"),_orbVal,(int)((_orbVal * 10) * GameData.Instance._orbR));
		realPurchaseValue = (int)((_orbVal * 10) * GameData.Instance._orbR);
		
		_orbPop.SetActive(true);
	}
	
	/// <summary>
	/// Larger orb packs multiply by the same bonus factors as gold: 1.05, 1.1, 1.15 and 1.2.
	/// </summary>
	public void PurchaseORB2()
	{
		GameData.Instance._uiMN._uiState = 20;
		
		_orbVal = 10;
		_orbText.text = string.Format(Localization.Get("GAMEMSG_TXT43"),_orbVal,(int)((_orbVal * 10) * GameData.Instance._orbR * 1.05f));
		realPurchaseValue = (int)((_orbVal * 10) * GameData.Instance._orbR * 1.05f);
		
		_orbPop.SetActive(true);
	}
	
	public void PurchaseORB3()
	{
		GameData.Instance._uiMN._uiState = 20;
		
		_orbVal = 100;
		_orbText.text = string.Format(Localization.Get("GAMEMSG_TXT43"),_orbVal,(int)((_orbVal * 10) * GameData.Instance._orbR * 1.1f));
		realPurchaseValue = (int)((_orbVal * 10) * GameData.Instance._orbR * 1.1f);
		
		_orbPop.SetActive(true);
	}
	
	public void PurchaseORB4()
	{
		GameData.Instance._uiMN._uiState = 20;
		
		_orbVal = 500;
		_orbText.text = string.Format(Localization.Get("GAMEMSG_TXT43"),_orbVal,(int)((_orbVal * 10) * GameData.Instance._orbR * 1.15));
		realPurchaseValue = (int)((_orbVal * 10) * GameData.Instance._orbR * 1.15f);
		
		_orbPop.SetActive(true);
	}
	
	public void PurchaseORB5()
	{
		GameData.Instance._uiMN._uiState = 20;
		
		_orbVal = 1000;
		_orbText.text = string.Format(Localization.Get("GAMEMSG_TXT43"),_orbVal,(int)((_orbVal * 10) * GameData.Instance._orbR * 1.2));
		realPurchaseValue = (int)((_orbVal * 10) * GameData.Instance._orbR * 1.2f);
		
		_orbPop.SetActive(true);
	}

	/// <summary>
	/// Uses the same check-and-spend pattern as GoldProcessing, with the orb label and orb store in
	/// place of gold.
	/// </summary>
	public void OrbProcessing()
	{
		if(GameData.Instance._playerTotalDiamond >= _orbVal)
		{
			GameData.Instance._playerTotalDiamond -= _orbVal;
			GameData.Instance._playerTotalOrb += realPurchaseValue;
			
			GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString();
			GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>().enabled = true;
			GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
			GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;
			
			GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
			GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT44");
			
			_orbPop.SetActive(false);
			
			Debug.Log("SAVE 19");
			GameData.Instance._warningPass = true;
			GameData.Instance._serialData.Save();
		}
		else
		{
			GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
			GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT42");
			
			_orbPop.SetActive(false);

			GameData.Instance._gmSt._menuMN.CloseOrbStoreMenu();
			GameData.Instance._gmSt._menuMN.OpenDiaStoreMenu();
		}
	}

	/// <summary>
	/// Returns _uiState to 3 and hides the orb popup.
	/// </summary>
	public void CloseOrbPop()
	{
		GameData.Instance._uiMN._uiState = 3;
		_orbPop.SetActive(false);
	}



	/// <summary>
	/// The PurchaseDIA methods only show the confirmation popup and pause the game with a time
	/// scale of 0. No billing call is made until DiaProcessing runs.
	/// </summary>
	public void PurchaseDIA0()
	{
		GameData.Instance._uiMN._uiState = 18;

		_diaVal = 3;
		_diaText.text = string.Format(Localization.Get("GAMEMSG_TXT82"), _diaVal);

		_diaPop.SetActive(true);
		Time.timeScale = 0f;
	}

	public void PurchaseDIA1()
	{
		GameData.Instance._uiMN._uiState = 18;
		
		_diaVal = 10;
		_diaText.text = string.Format(Localization.Get("GAMEMSG_TXT45"),_diaVal);
		
		_diaPop.SetActive(true);
		Time.timeScale = 0f;
	}
	
	public void PurchaseDIA2()
	{
		GameData.Instance._uiMN._uiState = 18;
		
		_diaVal = 27;
		_diaText.text = string.Format(Localization.Get("GAMEMSG_TXT46"),_diaVal);
		
		_diaPop.SetActive(true);
		Time.timeScale = 0f;
	}
	
	public void PurchaseDIA3()
	{
		GameData.Instance._uiMN._uiState = 18;
		
		_diaVal = 62;
		_diaText.text = string.Format(Localization.Get("GAMEMSG_TXT47"),_diaVal);
		
		_diaPop.SetActive(true);
		Time.timeScale = 0f;
	}
	
	public void PurchaseDIA4()
	{
		GameData.Instance._uiMN._uiState = 18;
		
		_diaVal = 360;
		_diaText.text = string.Format(Localization.Get("GAMEMSG_TXT48"),_diaVal);
		
		_diaPop.SetActive(true);
		Time.timeScale = 0f;
	}
	
	public void PurchaseDIA5()
	{
		GameData.Instance._uiMN._uiState = 18;
		
		_diaVal = 1000;
		_diaText.text = string.Format(Localization.Get("GAMEMSG_TXT49"), _diaVal);
		
		_diaPop.SetActive(true);
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Clears the starter flag first, so that CallbackValidation credits diamonds rather than a
	/// starter pack. Pack sizes map to product slots as 3→6, 10→0, 27→1, 62→2, 360→3 and 1000→4.
	/// Any other _diaVal requests nothing.
	/// </summary>
	public void DiaProcessing()
	{
		GameData.Instance._starterChk = false;

		CloseDiaPop();
		
		_purchaseBGObj.SetActive(true);
		
		switch(_diaVal)
		{
			case 3:
				Debug.Log(m_products[6].ProductIdentifier);
				BuyProduct(m_products[6].ProductIdentifier);
				break;
			
			case 10:
				Debug.Log(m_products[0].ProductIdentifier);
				BuyProduct(m_products[0].ProductIdentifier);
				break;
				
			case 27:
				BuyProduct(m_products[1].ProductIdentifier);
				break;

			case 62:
				BuyProduct(m_products[2].ProductIdentifier);
				break;

			case 360:
				BuyProduct(m_products[3].ProductIdentifier);
				break;

			case 1000:
				BuyProduct(m_products[4].ProductIdentifier);
				break;
		}
	}

	/// <summary>
	/// Sets the UI state back to the shop. The game is unpaused and the diamond store closed only
	/// if the store is no longer active in the hierarchy.
	/// </summary>
	public void CloseDiaPop()
	{
		GameData.Instance._uiMN._uiState = (int)UINowState.shop;
		_diaPop.SetActive(false);

		if(!GameData.Instance._gmSt._menuMN._DiaStore.activeInHierarchy)
		{
			Time.timeScale = 1;
			GameData.Instance._gmSt._menuMN.CloseDiaStoreMenu();
		}
	}


	/// <summary>
	/// Setting _starterChk routes the later transaction and validation results to the starter
	/// handlers instead of ProcessingBuy.
	/// </summary>
	public void BuyForStarter()	// StarterPack
	{
		GameData.Instance._starterChk = true;
		Debug.Log(GameData.Instance._starterChk);

		_purchaseBGObj.SetActive(true);

		if(_StarTerNum == 0)
		{
			BuyProduct(m_products[5].ProductIdentifier);
		}
		else if(_StarTerNum == 1)
		{
			BuyProduct(m_products[7].ProductIdentifier);
		}
	}

	/// <summary>
	/// Grants the selected starter reward after validation and clears the flag, so the next
	/// purchase is treated as a diamond pack again.
	/// </summary>
	public void ProcessStarterBuy()
	{
		if(_purchaseBGObj != null)
		{
			_purchaseBGObj.SetActive(false);
		}

		if(_StarTerNum == 0)
		{
			_rewardMN.GetStarterPurchased();
		}
		else if(_StarTerNum == 1)
		{
			_rewardMN.GetStarterPurchased2();
		}

		GameData.Instance._starterChk = false;
	}

	/// <summary>
	/// Hides the pending overlay only. No reward is given and nothing is saved.
	/// </summary>
	public void CloseStarterBuy()
	{
		if(_purchaseBGObj.activeInHierarchy)
		{
			_purchaseBGObj.SetActive(false);
		}
	}

	/// <summary>
	/// Builds the validation address from _mainURL, a platform segment and _index. For example,
	/// base B with index 3 becomes B/validation/ios/3 on iPhone and B/validation/aos/3 on every
	/// other platform. The receipt is posted in the RawReceipt field.
	/// </summary>
	public void CheckValidation(string _receipt)
	{
		string targetURL = GameData.Instance._startMN._mainURL;
		string targetNumbeer = GameData.Instance._startMN._index.ToString();

		string newTargetURL = string.Empty;

		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			newTargetURL = string.Format("{0}/validation/ios/{1}", targetURL, targetNumbeer);
		}

		else
		{
			newTargetURL = string.Format("{0}/validation/aos/{1}", targetURL, targetNumbeer);
		}

		WWWForm form = new WWWForm();
		form.AddField("RawReceipt", _receipt);

		StartCoroutine(RequestServer(newTargetURL,form, CallbackValidation));
	}

	/// <summary>
	/// Sends a GET when no form is given and a POST otherwise. The callback runs only when the
	/// request completes with no error; on error the response is only logged.
	/// </summary>
	IEnumerator RequestServer(string URL, WWWForm form = null, System.Action<string> callback = null)
	{
		WWW www = (form == null)? new WWW(URL) : new WWW(URL, form);
		Debug.Log(URL);
		Debug.Log(form);
		Debug.Log(callback);
		yield return www;

		if(www.error == null)
		{
			Debug.Log(www.text);
			if(callback != null)
			{
				Debug.Log(www.text);
				callback(www.text);
			}
		}

		else
		{
			Debug.Log("Server Error");
			Debug.Log(www.error);
		}
	}

	/// <summary>
	/// Reads the numeric "result" field. MiniJSON returns whole numbers as long, which the direct
	/// cast relies on. A code of 10 grants the purchase on any platform. A code of 1 grants it only
	/// on iPhone; elsewhere it shows the MSG_CRACK1 message, closes the start screen and opens the
	/// quit object. Other codes do nothing.
	/// </summary>
	void CallbackValidation(string result)
	{
		Dictionary<string, object> resultParameter = MiniJSON.Json.Deserialize(result) as Dictionary<string, object>;

		long resultNum = (long)resultParameter["result"];

		switch(resultNum)
		{
			case 1:
				if(Application.platform == RuntimePlatform.IPhonePlayer)
				{
					Debug.Log("Iphone Purchased");

					if(GameData.Instance._starterChk)
					{
						ProcessStarterBuy();
					}
					else
					{
						ProcessingBuy();
					}
				}
				else
				{
					GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
					GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().ResetToBeginning();
					GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("MSG_CRACK1");

					GameData.Instance._startMN.CloseImmediatle();
					GameData.Instance._uiMN.OpenQuitObj();

					Debug.Log("Bad purchasing");
				}

				break;

			case 10:
				Debug.Log("Good purchasing");
				if(GameData.Instance._starterChk)
				{
					ProcessStarterBuy();
				}
				else
				{
					ProcessingBuy();
				}
				break;

			default:
				break;
			
		}
	}
}
