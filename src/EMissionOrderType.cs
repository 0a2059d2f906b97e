/// <summary>
/// ミッション条件
/// 順番を変えないでね！
/// 末尾に足してくれれば良い！
/// </summary>
public enum EMissionOrderType
{
    /// <summary>
    /// The enum's own summary asks that members never be reordered, only appended, so the implicit
    /// values stay fixed.
    /// </summary>
    UNKNOWN,	//	不明
    PLAY_FREE_GACHA,	//	フリーガチャ実行
    POST_CLAN_BOARD,	//	クランの掲示板への書き込み実行
    REPAIR_WEAPON,	//	武器修理の実行
    UPGRADE_WEAPON,	//	武器強化の実行
    JOIN_OTHER_PLAYER_COOP,	//	他のプレイヤーのストーリー参加実行
    CLAN_CALL_SEND,	//	自身がクランコールを実行
    CLAN_CALL_JOIN,	//	クランメンバーのクランコールに参加実行
    ONLINE_OPEN,	//	ゲーム起動
    CLAN_GREETING,	//	クランチャットの「あいさつ」を実行

    /// <summary>
    /// Level, rank and login conditions continue the implicit numbering after the action
    /// conditions, so inserting above shifts them.
    /// </summary>
    PLAYER_LEVEL,	//	プレイヤーレベル
    MEDIC_CHARACTER_LEVEL, //メディックキャラクターレベル
    ATTACKER_CHARACTER_LEVEL,			//アタッカーキャラクターレベル
    ENGINEER_CHARACTER_LEVEL,			//エンジニアキャラクターレベル
    DEFENDER_CHARACTER_LEVEL,	 		//ディフェンダーキャラクターレベル
    CLEAR_STORY,	//	ストーリークリア
    PLAYER_RANK,	//	プレイヤーランク
    CONTINUOUS_LOGIN_COUNT, //連続ログイン
    TOTAL_LOGIN_COUNT,     //累計ログイン

    /// <summary>
    /// Story conditions are pinned to start at 100 so growth in the earlier block cannot collide
    /// with them.
    /// </summary>
    STORY_KILL_ENEMY_PLAYER_ASSAULT_RIFLE = 100,	//	【ストーリー】アサルトライフルで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_SUBMACHINE_GUN,	//	【ストーリー】サブマシンガンで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_SHOTGUN,	//	【ストーリー】ショットガンで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_SNIPER_RIFLE,	//	【ストーリー】スナイパーライフルで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_HANDGUN,	//	【ストーリー】ハンドガンで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_ROCKET_LAUNCHER,	//	【ストーリー】ロケットランチャーで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_GRENADE_LAUNCHER,	//	【ストーリー】グレネードランチャーで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_HEAD_SHOT,	//	【ストーリー】敵プレイヤーへのヘッドショットキル

    STORY_KILL_ENEMY_PLAYER_CONTINUOUS,	//	【ストーリー】敵プレイヤーの連続キル
    /// <summary>
    /// Per-character kill conditions follow the same character order as the win conditions below.
    /// </summary>
    STORY_KILL_ENEMY_PLAYER_TOHKA,	//	【ストーリー】トオカで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_DAICHI,	//	【ストーリー】ダイチで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_YUZUKI,	//	【ストーリー】ユズキで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_JIN,	//	【ストーリー】ジンで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_SHIZUKU,	//	【ストーリー】シズクで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_RUMON,	//	【ストーリー】ルモンで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_REI,	//	【ストーリー】レイで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_SAKI,	//	【ストーリー】サキで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_TOSHIAKI,	//	【ストーリー】トシアキで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_LUCY,	//	【ストーリー】ルーシィで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_ALEXEI,	//	【ストーリー】アレクセイで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_XIAOGANG,	//	【ストーリー】シャオガンで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_TALIO,	//	【ストーリー】タリオで敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_AMU,	//	【ストーリー】アムで敵プレイヤーを倒す

    STORY_KILL_ENEMY_PLAYER_ISSA,	//	【ストーリー】イッサ敵プレイヤーを倒す
    STORY_KILL_ENEMY_PLAYER_MEIRING,	//	【ストーリー】メイリンで敵プレイヤーを倒す
    STORY_KILL_ENEMY_FIELD_OBJECT,	//	【ストーリー】敵オブジェクトを破壊

    STORY_REPAIR_FRIEND_FIELD_OBJECT,	//	【ストーリー】味方オブジェクトを修理
    STORY_USE_MEDIC_CLASS_SKILL,	//	【ストーリー】メディックのスキル発動
    STORY_USE_ATTACKER_CLASS_SKILL,	//	【ストーリー】アタッカーのスキル発動
    STORY_USE_ENGINEER_CLASS_SKILL,	//	【ストーリー】エンジニアのスキル発動
    STORY_USE_DEFENDER_CLASS_SKILL,	//	【ストーリー】ディフェンダーのスキル発動
    STORY_PLAY_MATCH, //【ストーリー】ゲーム参加

    /// <summary>
    /// The character order here mirrors the story kill block; keep both in step when adding a
    /// character.
    /// </summary>
    STORY_WIN_MATCH_TOHKA,	//	【ストーリー】トオカで勝利する
    STORY_WIN_MATCH_DAICHI,	//	【ストーリー】ダイチで勝利する
    STORY_WIN_MATCH_YUZUKI,	//	【ストーリー】ユズキで勝利する
    STORY_WIN_MATCH_JIN,	//	【ストーリー】ジンで勝利する
    STORY_WIN_MATCH_SHIZUKU,	//	【ストーリー】シズクで勝利する
    STORY_WIN_MATCH_RUMON,	//	【ストーリー】ルモンで勝利する
    STORY_WIN_MATCH_REI,	//	【ストーリー】レイで勝利する
    STORY_WIN_MATCH_SAKI,	//	【ストーリー】サキで勝利する
    STORY_WIN_MATCH_TOSHIAKI,	//	【ストーリー】トシアキで勝利する
    STORY_WIN_MATCH_LUCY,	//	【ストーリー】ルーシィで勝利する
    STORY_WIN_MATCH_ALEXEI,	//	【ストーリー】アレクセイで勝利する
    STORY_WIN_MATCH_XIAOGANG,	//	【ストーリー】シャオガンで勝利する
    STORY_WIN_MATCH_TALIO,	//	【ストーリー】タリオで勝利する
    STORY_WIN_MATCH_AMU,	//	【ストーリー】アムで勝利する

    STORY_WIN_MATCH_ISSA,	//	【ストーリー】イッサで勝利する
    STORY_WIN_MATCH_MEIRING,	//	【ストーリー】メイリンで勝利する
    STORY_MATCH_MVP,	//	【ストーリー】MVPを獲得
    STORY_WIN_MATCH, //	【ストーリー】勝利する
    STORY_DAMAGE_ENEMY_HQ,	//	【ストーリー】敵HQにダメージを与える
    STORY_TOTAL_SCORE,	//	【ストーリー】累計スコアを加算するミッション
    STORY_GET_WEAPON,	//	【ストーリー】武器を取得するミッション
    STORY_GET_MEDAL,	//	【ストーリー】メダルを獲得するミッション

    /// <summary>
    /// The last story member implicitly takes the next value, and it must stay below 300.
    /// </summary>
    STORY_KILL_ENEMY_PLAYER,	//	【ストーリー】敵プレイヤーを倒すミッション
    STORY_WIN_MATCH_ONLY_ASSAULT_RIFLE,	//	【ストーリー】アサルトライフルオンリーで勝利する
    STORY_WIN_MATCH_ONLY_SUBMACHINE_GUN,	//	【ストーリー】サブマシンガンオンリーで勝利する
    STORY_WIN_MATCH_ONLY_SHOTGUN,	//	【ストーリー】ショットガンオンリーで勝利する
    STORY_WIN_MATCH_ONLY_SNIPER_RIFLE,	//	【ストーリー】スナイパーライフルオンリーで勝利する
    STORY_WIN_MATCH_ONLY_HANDGUN,	//	【ストーリー】ハンドガンオンリーで勝利する
    STORY_WIN_MATCH_ONLY_ROCKET_LAUNCHER,	//	【ストーリー】ロケットランチャーオンリーで勝利する
    STORY_WIN_MATCH_ONLY_GRENADE_LAUNCHER,	//	【ストーリー】グレネードランチャーオンリーで勝利する

    /// <summary>
    /// Versus-mode conditions are pinned to start at 300, mirroring the story block at 100.
    /// </summary>
    KILL_ENEMY_PLAYER_ASSAULT_RIFLE = 300,	//	アサルトライフルで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_SUBMACHINE_GUN,	//	サブマシンガンで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_SHOTGUN,	//	ショットガンで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_SNIPER_RIFLE,	//	スナイパーライフルで敵プレイヤーを倒す

    KILL_ENEMY_PLAYER_HANDGUN,	//	ハンドガンで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_ROCKET_LAUNCHER,	//	ロケットランチャーで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_GRENADE_LAUNCHER,	//	グレネードランチャーで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_HEAD_SHOT,	//	敵プレイヤーへのヘッドショットキル執行

    /// <summary>
    /// The character order matches the story kill list above.
    /// </summary>
    KILL_ENEMY_PLAYER_TOHKA,	//	トオカで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_DAICHI,	//	ダイチで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_YUZUKI,	//	ユズキで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_JIN,	//	ジンで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_SHIZUKU,	//	シズクで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_RUMON,	//	ルモンで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_REI,	//	レイで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_SAKI,	//	サキで敵プレイヤーを倒す

    KILL_ENEMY_PLAYER_TOSHIAKI,	//	トシアキで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_LUCY,	//	ルーシィで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_ALEXEI,	//	アレクセイで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_XIAOGANG,	//	シャオガンで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_TALIO,	//	タリオで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_AMU,	//	アムで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_ISSA,	//	イッサで敵プレイヤーを倒す
    KILL_ENEMY_PLAYER_MEIRING,	//	メイリンで敵プレイヤーを倒す

    KILL_ENEMY_PLAYER_CONTINUOUS,           //	敵プレイヤーの連続キル
    KILL_ENEMY_FIELD_OBJECT,	//	敵オブジェクトを破壊

    REPAIR_FRIEND_FIELD_OBJECT,	//	味方オブジェクトを修理
    USE_MEDIC_CLASS_SKILL,	//	メディックのスキル発動
    USE_ATTACKER_CLASS_SKILL,	//	アタッカーのスキル発動
    USE_ENGINEER_CLASS_SKILL,	//	エンジニアのスキル発動
    USE_DEFENDER_CLASS_SKILL,	//	ディフェンダーのスキル発動
    PLAY_MATCH,	//	ゲーム参加

    WIN_MATCH_TOHKA,	//	トオカで勝利する
    WIN_MATCH_DAICHI,	//	ダイチで勝利する
    WIN_MATCH_YUZUKI,	//	ユズキで勝利する
    WIN_MATCH_JIN,	//	ジンで勝利する
    WIN_MATCH_SHIZUKU,	//	シズクで勝利する
    WIN_MATCH_RUMON,	//	ルモンで勝利する
    WIN_MATCH_REI,	//	レイで勝利する
    WIN_MATCH_SAKI,	//	サキで勝利する

    WIN_MATCH_TOSHIAKI,	//	トシアキで勝利する
    WIN_MATCH_LUCY,	//	ルーシィで勝利する
    WIN_MATCH_ALEXEI,	//	アレクセイで勝利する
    WIN_MATCH_XIAOGANG,	//	シャオガンで勝利する
    WIN_MATCH_TALIO,	//	タリオで勝利する
    WIN_MATCH_AMU,	//	アムで勝利する
    WIN_MATCH_ISSA,	//	イッサで勝利する
    WIN_MATCH_MEIRING,	//	メイリンで勝利する

    MATCH_MVP,	//	MVPを獲得
    WIN_MATCH,	//勝利する
    DAMAGE_ENEMY_HQ,	//	敵HQにダメージを与える
    TOTAL_SCORE,	//	累計スコアを加算するミッション
    GET_TREASURE_BOX,		//	トレジャーボックスを獲得するミッション
    GET_MEDAL,	//	メダルを獲得するミッション

    KILL_ENEMY_PLAYER,	//	敵プレイヤーを倒す
    WIN_MATCH_ONLY_ASSAULT_RIFLE,	//	アサルトライフルオンリーで勝利する
    WIN_MATCH_ONLY_SUBMACHINE_GUN,	//	サブマシンガンオンリーで勝利する
    WIN_MATCH_ONLY_SHOTGUN,	//	ショットガンオンリーで勝利する
    WIN_MATCH_ONLY_SNIPER_RIFLE,	//	スナイパーライフルオンリーで勝利する

    WIN_MATCH_ONLY_HANDGUN,	//	ハンドガンオンリーで勝利する
    WIN_MATCH_ONLY_ROCKET_LAUNCHER,	//	ロケットランチャーオンリーで勝利する
    WIN_MATCH_ONLY_GRENADE_LAUNCHER,	//	グレネードランチャーオンリーで勝利する
    CONTINUOUS_MATCH_MVP,	// お散歩バトル連続ミッション点数

    /// <summary>
    /// The per-weapon headshot entries follow the weapon order used by the kill entries above.
    /// </summary>
    KILL_ENEMY_PLAYER_HEAD_SHOT_ASSAULT_RIFLE,	//	アサルトライフルでヘッドショットキル執行
    KILL_ENEMY_PLAYER_HEAD_SHOT_SUBMACHINE_GUN,	//	サブマシンガンでヘッドショットキル執行
    KILL_ENEMY_PLAYER_HEAD_SHOT_SHOTGUN,	//	ショットガンでヘッドショットキル執行
    KILL_ENEMY_PLAYER_HEAD_SHOT_SNIPER_RIFLE,	//	スナイパーライフルでヘッドショットキル執行

    KILL_ENEMY_PLAYER_HEAD_SHOT_HANDGUN,	//	ハンドガンでヘッドショットキル執行
    KILL_ENEMY_PLAYER_HEAD_SHOT_ROCKET_LAUNCHER,	//	ロケットランチャーでヘッドショットキル執行
    KILL_ENEMY_PLAYER_HEAD_SHOT_GRENADE_LAUNCHER,	//	グレネードランチャーでヘッドショットキル執行

    /// <summary>
    /// The streak entries run 2 to 10 consecutively, so a streak count maps to a fixed offset from
    /// the CONTINUOUS_2 value.
    /// </summary>
    KILL_ENEMY_PLAYER_CONTINUOUS_2,	//	プレイヤー2連続キル
    KILL_ENEMY_PLAYER_CONTINUOUS_3,	//	プレイヤー3連続キル
    KILL_ENEMY_PLAYER_CONTINUOUS_4,	//	プレイヤー4連続キル
    KILL_ENEMY_PLAYER_CONTINUOUS_5,	//	プレイヤー5連続キル
    KILL_ENEMY_PLAYER_CONTINUOUS_6,	//	プレイヤー6連続キル
    KILL_ENEMY_PLAYER_CONTINUOUS_7,	//	プレイヤー7連続キル
    KILL_ENEMY_PLAYER_CONTINUOUS_8,	//	プレイヤー8連続キル
    KILL_ENEMY_PLAYER_CONTINUOUS_9,	//	プレイヤー9連続キル
    KILL_ENEMY_PLAYER_CONTINUOUS_10	//	プレイヤー10連続キル
}
