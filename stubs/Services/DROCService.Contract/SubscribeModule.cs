// Stand-in for DROCService.Contract (room-display server contract): one module's subscription.
// It is a stand-in, not the server's code.
using System;

namespace DROCService.Contract
{
    public class SubscribeModule
    {
        public string ModuleID { get; set; }
        public ModuleType ModuleType { get; set; }
        public DateTime SubscribeDateTime { get; set; }
    }
}
