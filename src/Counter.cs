/// <summary>
/// Plain integer counter behind PlayGame's gold, diamonds, levels and skill levels.
/// </summary>
public class Counter
{
    int _value;

    public Counter(int value)
    {
        _value = value;
    }

    public int Get()
    {
        return _value;
    }

    public void Add(int value)
    {
        _value += value;
    }
}
