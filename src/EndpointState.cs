/*
 * Names the five states an endpoint's connection can take.
 */
namespace WFVIEW_FOOTPEDAL
{
    public enum EndpointState
    {
        Disabled,
        Disconnected,
        Connecting,
        Connected,
        Retrying
    }
}
