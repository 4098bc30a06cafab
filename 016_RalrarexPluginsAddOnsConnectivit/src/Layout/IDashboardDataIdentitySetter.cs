namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout
{
    /// <summary>
    /// Sets the identity for the <see cref="DashboardData"/> so it can be
    /// buildt from a json descrption. And we know which repository it belongs to.
    /// </summary>
    public interface IDashboardDataIdentitySetter
    {
        /// <summary>
        /// Call on data built from JSON so it knows which repository it belongs to.
        /// </summary>
        void SetIdentity(DashboardData data);
    }
}
