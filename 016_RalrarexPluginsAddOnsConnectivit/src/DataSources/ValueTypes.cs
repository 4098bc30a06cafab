namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    // The value types of the sources whose content is not a plain value: they pick the indicators
    // a tile offers for a source (an indicator names the value types it shows).

    /// <summary>A writable IODD parameter.</summary>
    public interface IIoddParameter
    {
    }

    /// <summary>An IODD parameter that is only read.</summary>
    public interface IReadOnlyIoddParameter
    {
    }

    /// <summary>An IODD parameter that is only read and holds a boolean.</summary>
    public interface IBooleanReadOnlyIoddParameter : IReadOnlyIoddParameter
    {
    }

    /// <summary>An IODD parameter that is only read and holds a number.</summary>
    public interface INumericReadOnlyIoddParameter : IReadOnlyIoddParameter
    {
    }

    /// <summary>A text the user writes.</summary>
    public interface ICustomText
    {
    }

    /// <summary>An image the user picks.</summary>
    public interface ICustomImage
    {
    }

    /// <summary>The sensor's product image.</summary>
    public interface IProductPicture
    {
    }

    /// <summary>A boolean process data out value.</summary>
    public struct PdoBool
    {
    }

    /// <summary>A signed integer process data out value.</summary>
    public struct PdoInt
    {
    }

    /// <summary>An unsigned integer process data out value.</summary>
    public struct PdoUInt
    {
    }

    /// <summary>A floating point process data out value.</summary>
    public struct PdoFloat
    {
    }

    /// <summary>A numeric process data out value with named substitute values.</summary>
    public struct NumericPdoWithSubstituteValues
    {
    }
}
