/*
 * A coroutine sets a flag at each frame end and reading the property clears it, so
 * CanThinkORSearch is true at most once per frame. UpdateFlag must be started as a coroutine, or
 * the flag never becomes true.
 */
using System.Collections;

public class AIManager {
    private bool canThinkSearch;

    public AIManager() {
        canThinkSearch = false;
    }

    public bool CanThinkORSearch {
        get {
            if (canThinkSearch) {
                // Reading clears the flag, so a second caller in the same frame gets false.
                canThinkSearch = false;
                return true;
            } else {
                return false;
            }
        }
    }

    public IEnumerator UpdateFlag() {
        while (true) {
            if (!canThinkSearch) {
                canThinkSearch = true;
            }
            yield return new UnityEngine.WaitForEndOfFrame();
        }
    }
}
