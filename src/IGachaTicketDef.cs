/*
 * Read-only gacha ticket definition: id, name, icon and picture resource paths, and an expiration
 * DateTime.
 */
using System;
using UnityEngine;

public interface IGachaTicketDef
{
    int Id                      { get; }
    string Name                 { get; }
    string IconResPath          { get; }
    string PicResPath           { get; }
    DateTime ExpirationDate     { get; }
}
