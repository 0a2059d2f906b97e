/*
 * Field objects linked to supply boxes expose those boxes and whether ammo can be resupplied.
 */
using System.Collections.Generic;

public interface IDependOnSupplyBoxFieldObject
{    
    List<CSupplyBoxUnit> ConnectedSupplyBoxes { get; }
    bool CanResupplyAmmo { get; }
}
