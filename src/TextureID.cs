namespace OffenseDefense
{
    /// <summary>
    /// Texture slots in SpawnSystem.LoadContent; each value is the ID of the class drawn from it.
    /// Two names share a slot where an enemy is spawned from a texture loaded under another name.
    /// </summary>
    enum TextureID
    {
        farmer = 0,
        hq = 1,
        bowman = 3,
        arrow = 4,
        knight = 5,
        evilHamburger = 6,
        mine = 7,
        hamburger = 8,
        missingNo = 8,
        juice = 9,
        bomb = 10,
        tower1 = 11,
        uraniumItem = 13,
        rock = 14,
        mercy = 14,
        fence = 15,
        mineItem = 16,
        rockItem = 17,
        cow = 18,
        gunman = 19,
        tower2 = 21,
        radonItem = 23,
        rocket = 24,
        tower3 = 25,
        plutoniumItem = 26,
        snipar = 27
    }
}
