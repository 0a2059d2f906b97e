using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class NetworkTests : EngineTest
	{
		class Target : AProjectile
		{
			public override bool CanTakeDamage { get { return true; } }
		}

		public NetworkTests() { LeaveNetwork(); }

		public override void Dispose()
		{
			LeaveNetwork();
			base.Dispose();
		}

		[Fact]
		public void OfflineMode_MakesAnOwnRoom_WithRoomState_AndDisconnectLeavesIt()
		{
			// room state is also reported to the game server
			using var server = new LocalGameServer();
			{
				var net = CNetworkManager.Instance;
				Assert.False(net.IsConnected(EServerSelect.Both));
				net.OfflineMode = true;
				EngineHost.Run(3);

				Assert.True(net.OfflineMode);
				Assert.True(net.IsInRoom);
				Assert.True(net.IsServer);
				Assert.True(net.IsConnected(EServerSelect.Both));
				Assert.Equal(1, net.CurrentPlayerNum);
				Assert.Equal(PhotonNetwork.room.name, CSaveDataManager.Instance.RoomName);
				Assert.Equal(CNetworkManager.EError.None, net.LastError);

				Assert.False(net.IsRoomOpen);
				net.IsRoomOpen = true;
				Assert.True(net.IsRoomOpen);
				net.InstantiateMyUserReplicationInfo();
				net.GetMyUserReplicationInfo().SetTeamId(ENetTargets.All, 1, 0);
				RunUntil(() => PhotonNetwork.room.GetPlayerCountTeam1() == 1, 30);
				Assert.Equal(0, PhotonNetwork.room.GetPlayerCountTeam0());

				net.Disconnect();
				EngineHost.Run(3);
				Assert.False(net.IsInRoom);
				Assert.False(net.IsConnected(EServerSelect.Both));
				Assert.False(net.IsServer);
				Assert.False(net.OfflineMode);
			}
		}

		[Fact]
		public void OfflineModeOff_LeavesTheRoom_ConnectsToTheMasterServer_AndOnAgainMakesANewOne()
		{
			var net = CNetworkManager.Instance;
			net.OfflineMode = true;
			Room first = PhotonNetwork.room;
			net.OfflineMode = false;
			Assert.False(net.IsInRoom);
			Assert.False(net.IsConnected(EServerSelect.Both));
			RunUntil(() => net.IsConnected(EServerSelect.Both), 10);
			Assert.False(net.IsInRoom);
			net.OfflineMode = true;
			Assert.True(net.IsInRoom);
			Assert.NotSame(first, PhotonNetwork.room);
		}

		[Fact]
		public void Rpc_ToTheServer_ReachesTheMasterClientItself_AndOthersSkipsIt()
		{
			EngineHost.RegisterPrefab("Test/Target", root => {
				root.AddComponent<PhotonView>();
				root.AddComponent<CNetworkView>();
				root.AddComponent<Target>();
			});
			var net = CNetworkManager.Instance;
			net.OfflineMode = true;
			GameObject go = CNetworkManager.Instantiate("Test/Target", Vector3.zero, Quaternion.identity, 0, null);
			var t = go.GetComponent<Target>();
			int id = t.NetworkID;
			Assert.Same(go, CNetworkManager.FindGameObject(id));

			t.SetMaxHealth(ENetTargets.Others, 40f, true);
			Assert.NotEqual(40f, t.Health);
			t.SetMaxHealth(ENetTargets.Server, 50f, true);
			Assert.Equal(50f, t.Health);

			CNetworkManager.Destroy(go);
			EngineHost.Step();
			Assert.Null(CNetworkManager.FindGameObject(id));
		}
	}
}
