/*
 * Forwards ad SDK callbacks to the TnkADMN registered in GameData. Point queries update the shown
 * balance, and purchases either credit diamonds or report a shortage. Most other events only close
 * the loading screen opened while waiting.
 */
using UnityEngine;
using TnkAd;

public class TnkAdEvent : EventHandler {
	
	
	public override void onReturnQueryPoint (int point)
	{
		base.onReturnQueryPoint (point);
		GameData.Instance._tnkAdMN.TnkSetUserPoint (point);
		
	}
	
	public override void onClose (int type)
	{
		base.onClose (type);
		Debug.Log(type);
		GameData.Instance._tnkAdMN.TnkCloseLoading(string.Empty);
	}
	public override void onFailure (int errCode)
	{
		base.onFailure (errCode);
		// On failure the loading closes and a localized error message is shown instead of an empty
		// string.
		GameData.Instance._tnkAdMN.TnkCloseLoading(Localization.Get ("GAMEMSG_TXT74"));

	}
	
	public override void onLoad ()
	{
		base.onLoad ();
		GameData.Instance._tnkAdMN.TnkCloseLoading(string.Empty);

	}
	
	
	public override void onReturnPurchaseItem (long curPoint, long seqId)
	{
		base.onReturnPurchaseItem (curPoint, seqId);
		
		// A negative seqId is treated as a failed purchase and reported as not enough points.
		if(seqId<0)
		{
			GameData.Instance._tnkAdMN.TnkCloseLoading("Not enough point");

		}
		else
		{
			GameData.Instance._tnkAdMN.TnkBuySuccess();
		}
		
		
		
	}
	
	
	public override void onReturnQueryPublishState (int state)
	{
		base.onReturnQueryPublishState (state);

		GameData.Instance._tnkAdMN.TnkCloseLoading(string.Empty);
		
		
	} 
	
	public override void onReturnWithdrawPoints (int point)
	{
		// Unlike the other callbacks, this one only calls the base handler and does not close the
		// loading.
		base.onReturnWithdrawPoints (point);
		//인출 성공시 Callback 입니다.
		
	} 
	
	public override void onShow ()
	{
		base.onShow ();

		GameData.Instance._tnkAdMN.TnkCloseLoading(string.Empty);


	}
	
	
	public override void onVideoCompleted (bool skipped)
	{
		base.onVideoCompleted (skipped);
		GameData.Instance._tnkAdMN.TnkCloseLoading(string.Empty);

	}
	
	
	
	
	
}
