/// <summary>
/// Maps an effect ID string to an EffectView.
/// </summary>
public interface IEffectData
{
    EffectView GetEffect(string effectID);
}
