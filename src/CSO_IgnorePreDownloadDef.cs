/*
 * Holds two editable lists of keyword strings, one for ignoring pre-download and one for entries
 * not to overwrite.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "IgnorePredownloadData", menuName = "ScriptableObject/IgnorePredownload", order = 0)]
public class CSO_IgnorePreDownloadDef : ScriptableObject
{
    public List<string> IgnoreKeyWords;
    public List<string> NotOverwriteKeywords;
}
