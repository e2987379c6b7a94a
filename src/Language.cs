/// <summary>
/// Languages the game offers, each named after a country.
/// </summary>
public enum Language
{
	USA,
	France,
	Portugal,
	Italy,
	Germany,
	Spain,
}
