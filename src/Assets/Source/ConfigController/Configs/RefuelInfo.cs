/*
 * Holds a single integer read from the refuelRestoreRateMinutes key; it is fixed at construction
 * and returned by a getter method.
 */
namespace Assets.Source.ConfigController.Configs
{
    public class RefuelInfo
    {
        private readonly int refuelRestoreRateMinutes;

        public RefuelInfo(SimpleJSON.JSONNode json)
        {
            refuelRestoreRateMinutes = json["refuelRestoreRateMinutes"].AsInt;
        }


        public int RefuelRestoreRateMinutes()
        {
            return refuelRestoreRateMinutes;
        }
    }
}
