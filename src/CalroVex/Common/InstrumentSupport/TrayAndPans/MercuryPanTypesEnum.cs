/*
 * Pan kinds; Aluminum is the zero value, so every new Pan defaults to it.
 */
namespace CalroVex.InstrumentSupport.TrayAndPans
{
    public enum MercuryPanTypesEnum
    {
        Aluminum
    }
}
