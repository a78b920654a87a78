/*
 * Supplies the three planting calculator inputs, each as a float.
 */
namespace GalriRo
{
    public interface IPlantingCalculatorParameters
    {
        float GetArea();

        float GetAmountPerHa();

        float GetAmount();
    }
}
