/*
 * Serializable pair of a character name and its display object.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterDetailsHeader
{
    public string CharacterName;
    public GameObject CharacterNameObject;
}
