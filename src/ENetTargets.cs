public enum ENetTargets
{
    /// <summary>
    /// Buffered targets add a cache entry on top of the plain target.
    /// </summary>
    Local,       //  自マシン
    Others,      //  自マシン以外　一台
    OthersBuffered,// ＯＴＨＥＲＳ＋キャッシュ
    All,         //  ALL
    AllBuffered,   //　ＡＬＬ＋キャッシュ
    Server,      //  サーバー
}
