namespace ATV71Dtm.Drive.DeviceServices.Common.Tools.ParametersManager
{
    /// <summary>
    /// Parameter model helpers of the device services; the panel keeps a field of this type but
    /// calls none of its members.
    /// </summary>
    public class ParametersManagerTools
    {
    }
}
