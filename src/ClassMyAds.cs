/// <summary>
/// One entry of the promo list that MyAds downloads; _StateSave is 1 once its bonus is claimed.
/// </summary>
public class ClassMyAds
{
    public string _dbName;
    public string _Name;
    public string _link;
    public string _PackName;
    public int Bonus;
    public string _LinkImage;
    public int _StateSave;
}
