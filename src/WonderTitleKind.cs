/// <summary>
/// Wonder title ids as the server sends them (King is 1). The name, with "The" before it, is the
/// title's localization key.
/// </summary>
public enum WonderTitleKind
{
    NotAssigned = 0,
    King = 1,
    Queen = 2,
    Hand = 3,
    Architect = 4,
    Philosopher = 5,
    Gladiator = 6,
    Marksman = 7,
    Palladin = 8,
    Squire = 9,
    Fool = 10,
    Buffoon = 11,
    Beggar = 12,
    Convict = 13,
    DonkeyHerder = 14,
    Madman = 15,
    StableBoy = 16,
    WhippingBoy = 17
}
