namespace Dalvato.Go.Business.Permissions
{
    /// <summary>
    /// Represents ways to compare permissions.
    /// <br/>
    /// </summary>
    /// <example><see cref="LowerIsStricter"/> means that a permission with a lower <see cref="Permission.Id"/>
    /// is more restrictive than a permission with the following id.
    /// </example>
    /// <remarks><see cref="Permission"/> <see cref="Permission.Id"/> are unsigned bytes.
    /// This means that the bounds are between 0 and 255, both inclusive. <see cref="LowerIsStricter"/> means
    /// that a permission with value 0 is more strict than a permission with value 255. <see cref="HigherIsStricter"/> is just the opposite.
    /// </remarks>
    public enum PermissionOrder
    {
        
        /// <summary>
        /// Lower values are stricter than the higher.
        /// </summary>
        LowerIsStricter,
        /// <summary>
        /// Higher values are stricter than the lower.
        /// </summary>
        HigherIsStricter
    }
}
