/*
 * Fetches the player's story clear history from the server and merges it into the locally saved
 * user data. Synchronize starts SynchronizeCoroutine on the given behaviour. The coroutine sends
 * the request, polls for a reply, writes the story records through the save-data manager and then
 * calls the optional end action.
 */
using System;
using System.Collections;
using UnityEngine.Events;
using Pb;

namespace CUDSynchronizer
{
	public class StoryData
	{
		#region public function
		static public UnityEngine.Coroutine Synchronize( UnityEngine.MonoBehaviour monoBehaviour, Action didEndAction = null )
		{
			return monoBehaviour.StartCoroutine( SynchronizeCoroutine( monoBehaviour, didEndAction ) );
		}

		static public IEnumerator SynchronizeCoroutine( UnityEngine.MonoBehaviour callObj, Action didEndAction = null )
		{
			var webSockMan = CMonoSingleton<CWebSocketManager>.Instance;
			PBStoryClearDataResp respPB = null;
			UnityAction<EWebSockResult, object> respAction = null;
			bool isWaitEnded = false;
			// On error, timeout or a null body the same request is sent again, while the
			// coroutine is still waiting for a reply.
			respAction = ( EWebSockResult i_Result, object i_RespPBObj ) =>
			{
				respPB = i_RespPBObj as PBStoryClearDataResp;

				if( !isWaitEnded
				&& ( i_Result == EWebSockResult.Error
				|| i_Result == EWebSockResult.Timeout
				|| respPB.CheckNull() )
				){
					webSockMan.Send( new PBStoryClearData(), callObj, respAction );
				}
			};
			webSockMan.Send( new PBStoryClearData(), callObj, respAction );

			// Polls every 0.1 seconds until a response object of the expected type has been stored
			// or the manager's Timeout has passed since the first send; retries do not reset this
			// timer.
			var startTime = UnityEngine.Time.time;
			do
			{
				yield return new UnityEngine.WaitForSeconds( 0.1f );
			}while( respPB == null && UnityEngine.Time.time - startTime < webSockMan.Timeout );
			// Setting this flag stops the callback from sending more retries once polling is over.
			isWaitEnded = true;

			respPB.ValidAction( resp =>
			{
				var ud = CMonoSingleton<CSaveDataManager>.Instance.UserData;
				// With an empty history, each story definition whose unlock condition is None and
				// that has no local record gets a new record with clear time float.MinValue.
				if( resp.StoryHistories.Count == 0 )
				{
					CMonoSingleton<CResourceManager>.Instance.DB.ForEachDef<CStoryDef>( def =>
					{
						if( def.UnlockParam.Condition == StoryUnlockConditionType.None
						&& ud.GetStoryData(def.Id) == null
						){
							var data = new CUserStoryData();
							data.storyId = def.Id;
							data.clearTime = float.MinValue;
							CMonoSingleton<CSaveDataManager>.Instance.UserData.SetStoryData( data );
						}
						return true;
					} );
				}
				else
				{
					foreach( var e in resp.StoryHistories ){
						// Starts from the stored record for this id, then overwrites its id and
						// clear time with the server values.
						var data = new CUserStoryData( ud.GetStoryData( e.StoryId ) );
						data.storyId = e.StoryId;
						data.clearTime = e.ClearTime;
						ud.SetStoryData( data );
					}
				}
				
				if( didEndAction != null ){
					didEndAction();
				}
			} );
		}
		#endregion
	}
}
