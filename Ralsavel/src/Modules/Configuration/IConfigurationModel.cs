/*
 * Exposes read-only configuration values, mostly doubles, plus a GC type and a two-way valve
 * controller type from external enums; implementers supply them, and consumers can only read them.
 */
using Belrador.Common.Enums;
using Belrador.IMS.Valves;

namespace Ralsavel.Modules.Configuration
{
    public interface IConfigurationModel
    {
        double AllowedOffset { get; }
        double BackflushFlushTimePerPosition { get; }
        double FlushTime { get; }
        double GCFlowRateAtGCReady { get; }
        GCType GCType { get; }
        double GCWaitTimeOut { get; }
        bool HasTedlarBag { get; }
        bool IsCryofocuserEnabled { get; }
        double MaximumPressure { get; }
        ValveControllerType TwoWayValveType { get; }
    }
}
