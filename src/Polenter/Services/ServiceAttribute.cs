using System;

namespace Polenter.Services
{
    /// <summary>
    ///   Marks a field or property that AppServices.InjectServices fills with a registered service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ServiceAttribute : Attribute
    {
    }
}
