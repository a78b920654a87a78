using Android.App;

namespace GalriRo
{
    // Placeholders, not screens: MibelioIsWorkingView starts these two, whose files are still in the
    // project's Remove list (they come into the build with the fertilization and plant protection
    // jobs). Delete this file when FertilizationActivity.cs and PlantsProtectionActivity.cs build.

    public class FertilizationActivity : Activity
    {
    }

    public class PlantsProtectionActivity : Activity
    {
    }
}
