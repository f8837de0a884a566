/*
 * Shared enumerations: two mission styles, the map list with explicit numeric values 0 through 20,
 * and the carry-trap kinds, which start with None.
 */
using UnityEngine;


public enum MissionStyle
{ 
    KillAction, RunAwayAction
};


public enum MapType
{
    Diner = 0, PropaneRefinery = 1, Downtown = 2, ElectricityStation = 3, ToxicWarehouse = 4, 
    Warehouse = 5, DynamiteFactory = 6, GasStation = 7, FireworksShop = 8, Junkyard = 9,
    UtilityStore = 10, NuclearDump = 11, PowerPlant = 12, ToxicRoad = 13, Highway = 14,
    Escape = 15, Factory = 16, SodaFactory = 17, FactoryNight = 18, SodaFactoryNight = 19,
    DinerNight = 20
};


public enum CarryTraps
{
    None, Propane, Fireworks
};
