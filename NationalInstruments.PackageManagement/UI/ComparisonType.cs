namespace NationalInstruments.PackageManagement.UI
{

    /// <summary>
    /// Comparison type for comparing versions.
    /// </summary>
    public enum ComparisonType
    {
        /// <summary>Less than.</summary>
        lt,

        /// <summary>Less than or equal to.</summary>
        le,

        /// <summary>Equal to.</summary>
        eq,

        /// <summary>Not equal to.</summary>
        ne,

        /// <summary>Greater than or equal to.</summary>
        ge,

        /// <summary>Greater than.</summary>
        gt,
    }
}
