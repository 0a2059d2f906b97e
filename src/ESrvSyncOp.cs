// サーバー同期
public enum ESrvSyncOp
{
    /// <summary>
    /// ForceSync is zero and so is the default operation.
    /// </summary>
    ForceSync,	// 「GetSyncInfo」を使わずにサーバーから同期情報を強制受信
    Update,		// 「GetSyncInfo」の結果で同期情報更新
}
