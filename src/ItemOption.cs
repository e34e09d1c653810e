/// <summary>
/// The one gameplay bonus an item gives while equipped; optionValue is a fraction, e.g. 0.2 for
/// 20%. UserData.GetEquippedItemOptionOf reads it by type.
/// </summary>
[System.Serializable]
public class ItemOption
{
    public enum OptionType
    {
        Stability,
        TimeScale,
        TimeScale2,
        Zoom2,
        barrelScale,
        slowScale
    }

    public OptionType optionType;

    public float optionValue;
}
