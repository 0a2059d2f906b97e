/*
 * Holds one gacha banner's display data and up to four machine ids, and chooses between ticket and
 * normal machines through GachaDataManager. Each id starts at -1, meaning none is set.
 */
using UnityEngine;

using Pb;

public class GachaBannerData
{
	public PBGachaMachineResp.GachaPriceType PriceType{get;set;}

	public int Prioryty{get;set;}
	public string BannerPath{get;set;}

	public string infoURL { get; set; }

	int SingleMachineId;
	int MultiMachineId;

	int SingleTicketMachineId;
	int MultiTicketMachineId;

	public GachaBannerData(int prioryty)
	{
		Prioryty = prioryty;

		SingleMachineId = -1;
		MultiMachineId = -1;

		SingleTicketMachineId = -1;
		MultiTicketMachineId = -1;
	}

	public void SetMachineId(bool isSingle,bool isTicket,int machineId)
	{
		if(isTicket)
		{
			if (isSingle)
				SingleTicketMachineId = machineId;
			else
				MultiTicketMachineId = machineId;
		}
		else
		{
			if (isSingle)
				SingleMachineId = machineId;
			else
				MultiMachineId = machineId;
		}
	}

	public int GetMachineId(bool isSingle)
	{
		//チケットを持っているかを確認
		var ticketId = (isSingle)?SingleTicketMachineId:MultiTicketMachineId;
		// A ticket machine wins only when its id is positive and HaveNeedRunMachine accepts it;
		// otherwise the normal id is returned, which may still be -1.
		if (ticketId > 0 && SingletonBase<GachaDataManager>.Instance.HaveNeedRunMachine(ticketId))
		{
			return ticketId;
		}

		return (isSingle)?SingleMachineId:MultiMachineId;
	}


	public int GetNeedTicketCount()
	{
		// The single ticket machine is checked before the multi one; 0 means neither is usable.
		if (SingleTicketMachineId > 0 &&SingletonBase<GachaDataManager>.Instance.HaveNeedRunMachine(SingleTicketMachineId))
		{
			return SingletonBase<GachaDataManager>.Instance.GetNeedTicketCount(SingleTicketMachineId);
		}
		
		if (MultiTicketMachineId > 0 &&SingletonBase<GachaDataManager>.Instance.HaveNeedRunMachine(MultiTicketMachineId))
		{
			return SingletonBase<GachaDataManager>.Instance.GetNeedTicketCount(MultiTicketMachineId);
		}

		return 0;//対象外なので、0を返しておく
	}
}
