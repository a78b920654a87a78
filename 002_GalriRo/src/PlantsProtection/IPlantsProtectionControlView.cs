namespace GalriRo.PlantsProtection
{
    /// <summary>
    /// The whole crop protection screen: its indicator part, its protector part and the screen
    /// itself, as one view the presenter drives.
    /// </summary>
    public interface IPlantsProtectionControlView : IPlantsIndicatorsView, IPlantsProtectorsView, IPlantsProtectionView
    {
    }
}
