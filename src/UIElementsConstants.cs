/// <summary>
/// Enumerations for card colours, character filter categories, character genders and the
/// customisable item slots such as face parts, hair and pets.
/// </summary>
public enum CardType
{
    Blue,
    Yellow,
    Pink
}

public enum FilterType
{
    Male,
    Female,
	Demon, 
	Elf, 
	Goblin, 
	Dwarf,
	Undead,
	Troll,
	Human,
	Generic,
	Magician,
	Orc
}

public enum CharacterType
{
    Male,
    Female,
    Indefinite
}

public enum ItemType
{
    BackGround, 
    Equipment, 
    Body, 
    FaceMask, 
    Face, 
    Dress, 
    Mouth, 
    Beard, 
    Eyes, 
    Nose, 
    Ear,
    Hair, 
    HeadDress, 
    Pets,
}
