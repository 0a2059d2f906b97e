/*
 * Scroll list of user characters with no behaviour beyond the base controller.
 */
using UnityEngine;

public class ItemBoxChatCharacterListController : AUIScrollController<IUserCharacterData> {

}
