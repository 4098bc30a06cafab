using System;

namespace ElvaRo.RenderingDefinitions {
    /// <summary>
    /// Effect flags.
    /// </summary>
    [Flags]
    internal enum EffectFlags {
        /// <summary>
        /// Basic effect.
        /// </summary>
        BasicEffect = 0x1,
        /// <summary>
        /// Alternative effect.
        /// </summary>
        BasicEffectPhong = 0x2,
        /// <summary>
        /// Intensity effect 2D.
        /// </summary>
        IntensityEffect2D = 0x4,
        /// <summary>
        /// Blur effect.
        /// </summary>
        BlurEffect = 0x8,
        /// <summary>
        /// Multicolor Line effect.
        /// </summary>
        MultiColorLineEffect = 0x10,
        /// <summary>
        /// Persistent intensity effect 2D.
        /// </summary>
        PersistentIntensityEffect = 0x20,
        /// <summary>
        /// Volume effect.
        /// </summary>
        VolumeEffect = 0x40,
    }
}
