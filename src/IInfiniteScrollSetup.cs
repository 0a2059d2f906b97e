/*
 * Callbacks run after scroll items are set up, and once for each item update.
 */
using UnityEngine;

public interface IInfiniteScrollSetup{
    void OnPostSetupItems();
    void OnUpdateItem(int itemCount,GameObject obj);
}
