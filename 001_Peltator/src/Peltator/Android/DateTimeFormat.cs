/*
 * Two-valued choice of date or time; Date is 0, Time 1.
 */
namespace Peltator.Android
{
    public enum DateTimeFormat 
    {
        Date, Time
    }
}
