/// <summary>
/// The four tool kinds; their values 0 to 3 also index GameScene's tool labels.
/// </summary>
public enum TOOLKIND
{
    TIME,
    BOMB,
    CUTCOLOR,
    FINGER
}
