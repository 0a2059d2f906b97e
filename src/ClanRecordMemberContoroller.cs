/*
 * Scroll list controller whose rows carry ClanRecordMemberNodeBase member wrappers.
 */
using UnityEngine;

public class ClanRecordMemberContoroller :  AUIScrollController<ClanRecordMemberNodeBase>
{

}
