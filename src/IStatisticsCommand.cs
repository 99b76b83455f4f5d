/// <summary>
/// Receives conversion data as a string for statistics handling.
/// </summary>
public interface IStatisticsCommand
{
	void ConversionDataReceived (string data);
}
