/*
 * Stages of the planting workflow: plot, employee and machine selection.
 */
namespace GalriRo.MibelioIsPlanting
{
    internal enum MibelioIsPlantingWorkflow
    {
        PlotsSelection,
        EmployeesSelection,
        MachinesSelection
    }
}
