/*
 * Names the three planting calculator values: amount, amount per ha, area.
 */
namespace GalriRo
{
    public enum PlantingCalculationState
    {
        Amount, AmountPerHa, Area
    }
}
