/// <summary>
/// Pairs a kind's string with an integer kind_hex value; it has no behaviour.
/// </summary>
public class AnimalKind
{
    public string kind_string { get; set; }
    public int kind_hex { get; set; }

    public AnimalKind(string _kind_string, int _kind_hex)
    {
        this.kind_string = _kind_string;
        this.kind_hex = _kind_hex;
    }
}
