/*
 * Serializable holder for a list of integer indices, starting empty.
 */
using System.Collections.Generic;

[System.Serializable]
public class SubAreaInfo 
{
    public List<int> indexList = new List<int>();

    public SubAreaInfo()
    {
        this.indexList = new List<int>();
    }
}
