/*
 * Marker property attribute that carries no data.
 */
namespace UnityEngine.PostProcessing
{
    public sealed class TrackballGroupAttribute : PropertyAttribute { }
}
