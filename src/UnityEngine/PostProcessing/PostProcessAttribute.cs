namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// Use this attribute on an array of floats to expose three-way color controls on the inspector.
    /// </summary>
    public sealed class TrackballAttribute : PropertyAttribute
    {
        /// <summary>
        /// The static method to compute the specified vector for a trackball control.
        /// </summary>
        public readonly string method;

        /// <summary>Track it</summary>
        /// <param name="method">The static method to compute the specified vector for a trackball control</param>
        public TrackballAttribute(string method)
        {
            // Only the method's name is stored. Renaming that static method leaves this string
            // unchanged, so it must be edited by hand.
            this.method = method;
        }
    }

    /// <summary>
    /// Use this attribute to put controls on the same line.
    ///
    /// Example:
    /// [TrackballGroup] public Vector4Parameter lift;
    /// [TrackballGroup] public Vector3Parameter gamma;
    /// [TrackballGroup] public Vector4Parameter gain;
    /// </summary>
    public sealed class TrackballGroupAttribute : PropertyAttribute
    {
    }

    /// <summary>
    /// Use this attribute to set a value's min.
    /// </summary>
    public sealed class MinAttribute : PropertyAttribute
    {
        /// <summary>
        /// The minimum allowed value for the tagged parameter.
        /// </summary>
        public readonly float min;

        /// <summary>
        /// Limit the tagged field to the given minimum.
        /// </summary>
        /// <param name="min">The minimum allowed value for the tagged parameter</param>
        public MinAttribute(float min)
        {
            // The value is stored without any check, so any float is accepted, including
            // negatives.
            this.min = min;
        }
    }

    /// <summary>
    /// Use this attribute to display a getter/setter value in the inspector.
    /// </summary>
    public sealed class GetSetAttribute : PropertyAttribute
    {
        /// <summary>
        /// The name of the target parameter.
        /// </summary>
        public readonly string name;

        /// <summary>
        /// Draws the tagged parameter as a getter/setter property in the inspector.
        /// </summary>
        /// <param name="name">The name of the target parameter</param>
        public GetSetAttribute(string name)
        {
            // This is a plain string name, like method above. Renaming the target parameter leaves
            // it stale.
            this.name = name;
        }

        /// <summary>
        /// Unlike the readonly fields, this flag stays writable after construction and starts
        /// false.
        /// </summary>
        public bool dirty;
    }

}
