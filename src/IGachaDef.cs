/*
 * Read-only gacha definition: id, type, price type, price and ticket id, draw count, an open and
 * close DateTime pair, and a display name and description.
 */
using System;

public interface IGachaDef
{
    int Id                      { get; }
    EGachaType Type             { get; }
    EGachaPriceType PriceType   { get; }
    int Price                   { get; }
    int TicketId                { get; }
    int DrawCount               { get; }
    DateTime OpenDate           { get; }
    DateTime CloseDate          { get; }
    string Name                 { get; }
    string Description          { get; }
}
