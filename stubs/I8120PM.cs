// STAND-IN, not the real driver. The module's .NET driver library (namespace I8120PM_DotNET)
// and the hardware behind it cannot be had here, so this small simulation takes its place: one
// CAN power-meter master module sitting in slot 1 and the power meters on its CAN bus. It holds
// only the members that the utility calls.
using System;
using System.Collections.Generic;

namespace I8120PM_DotNET
{
    /// <summary>
    /// Keeps one module's state in static fields, so every call and every test in the process
    /// shares it. Only slot 1 answers, and every call except GetDLLVersion and ActiveModule fails
    /// with ERR_NOT_ACTIVE until ActiveModule succeeds. Each command call stores a pending reply
    /// only when the addressed meter exists (for SetNewPMIDCMD, only when the new ID is also free),
    /// and the matching value or response call removes that reply, so reading a value without its
    /// command first returns ERR_NO_METER. ReadAllData_FLOAT recomputes the listed meters only
    /// while auto response is on. Voltage, current, power and PF depend only on ID and ratios, and
    /// each read adds one autoRespTime worth of energy to the three totals.
    /// </summary>
    public class I8120PM
    {
        // The stand-in's own error numbers.
        public const uint ERR_NO_MODULE = 1;    // no module in that slot
        public const uint ERR_NOT_ACTIVE = 2;   // the module is not active
        public const uint ERR_NO_METER = 3;     // no meter with that ID on the bus, so no reply
        public const uint ERR_TOO_MANY = 4;     // more meter IDs than the module holds

        const byte ModuleSlot = 1;
        const uint DllVersion = 0x0101;         // x.yz in the low 12 bits
        const int MaxPMIDs = 45;

        class Meter
        {
            public ushort Firmware, MeterRatio, PTRatio, CTRatio;
            // What the last poll read: 4 channels of V, I, kW, kvar, kVA, PF, kWh, kvarh, kVAh.
            public float[] Data = new float[36];

            public Meter(ushort firmware, ushort meterRatio, ushort ptRatio, ushort ctRatio)
            {
                Firmware = firmware; MeterRatio = meterRatio; PTRatio = ptRatio; CTRatio = ctRatio;
            }
        }

        // The module's state and settings.
        static bool active, autoResp;
        static byte baudCode = 2;               // 0, 1, 2 = 125K, 250K, 500K bps
        static uint autoRespTime = 1000;        // ms
        static ushort firmware = 0x0105;
        static List<byte> pmids = new List<byte> { 0x01, 0x02 };
        // The meters on the bus, by ID, and the replies they have put on the bus.
        static Dictionary<byte, Meter> meters = new Dictionary<byte, Meter>
        {
            { 0x01, new Meter(0x0101, 1, 100, 5) },
            { 0x02, new Meter(0x0102, 1, 200, 10) },
            { 0x03, new Meter(0x0103, 1, 100, 20) },
        };
        static HashSet<string> replies = new HashSet<string>();

        static uint Check(byte slot)
        {
            if (slot != ModuleSlot) return ERR_NO_MODULE;
            return active ? 0 : ERR_NOT_ACTIVE;
        }

        // A command reaches the meter with that ID, if there is one, and it answers.
        static uint Request(byte slot, string kind, byte id)
        {
            uint err = Check(slot);
            if (err == 0 && meters.ContainsKey(id)) replies.Add(kind + id);
            return err;
        }

        // Takes the answer to a command off the bus.
        static uint Reply(byte slot, string kind, byte id)
        {
            uint err = Check(slot);
            if (err != 0) return err;
            return replies.Remove(kind + id) && meters.ContainsKey(id) ? 0 : ERR_NO_METER;
        }

        // One auto-response poll of the meters in the module's list.
        static void Poll()
        {
            float hours = autoRespTime / 3600000f;
            foreach (byte id in pmids)
            {
                Meter m;
                if (!meters.TryGetValue(id, out m)) continue;
                for (int ch = 0; ch < 4; ch++)
                {
                    float[] d = m.Data;
                    int b = ch * 9;
                    float v = (110f + id + ch) * m.PTRatio / 100f;
                    float i = (1f + id / 10f + ch / 100f) * m.CTRatio;
                    float pf = 0.95f - (id % 10) / 100f;
                    float kva = v * i / 1000f;
                    d[b] = v; d[b + 1] = i; d[b + 2] = kva * pf;
                    d[b + 3] = kva * (float)Math.Sqrt(1 - pf * pf); d[b + 4] = kva; d[b + 5] = pf;
                    d[b + 6] += d[b + 2] * hours; d[b + 7] += d[b + 3] * hours; d[b + 8] += kva * hours;
                }
            }
        }

        public static uint I8120PM_GetDLLVersion() { return DllVersion; }

        public static uint I8120PM_GetFirmwareVersion(byte slot)
        {
            uint err = Check(slot);
            return err != 0 ? err : firmware;
        }

        public static uint I8120PM_ActiveModule(byte slot)
        {
            if (slot != ModuleSlot) return ERR_NO_MODULE;
            active = true;
            autoResp = false;
            return 0;
        }

        public static uint I8120PM_CloseModule(byte slot)
        {
            uint err = Check(slot);
            if (err == 0) active = autoResp = false;
            return err;
        }

        public static uint I8120PM_ResetFirmware(byte slot)
        {
            uint err = Check(slot);
            if (err == 0) { autoResp = false; replies.Clear(); }
            return err;
        }

        public static uint I8120PM_StartAutoResp(byte slot)
        {
            uint err = Check(slot);
            if (err == 0) autoResp = true;
            return err;
        }

        public static uint I8120PM_StopAutoResp(byte slot)
        {
            uint err = Check(slot);
            if (err == 0) autoResp = false;
            return err;
        }

        public static uint I8120PM_GetBaudRate(byte slot, ref byte baud)
        {
            uint err = Check(slot);
            if (err == 0) baud = baudCode;
            return err;
        }

        public static uint I8120PM_SetBaudRate(byte slot, byte baud)
        {
            uint err = Check(slot);
            if (err == 0) baudCode = baud;
            return err;
        }

        public static uint I8120PM_GetAutoRespTime(byte slot, ref uint time)
        {
            uint err = Check(slot);
            if (err == 0) time = autoRespTime;
            return err;
        }

        public static uint I8120PM_SetAutoRespTime(byte slot, uint time)
        {
            uint err = Check(slot);
            if (err == 0) autoRespTime = time;
            return err;
        }

        public static uint I8120PM_GetPMIDs(byte slot, ref byte count, byte[] ids)
        {
            uint err = Check(slot);
            if (err != 0) return err;
            pmids.CopyTo(ids);
            count = (byte)pmids.Count;
            return 0;
        }

        public static uint I8120PM_SetPMIDs(byte slot, byte count, byte[] ids)
        {
            uint err = Check(slot);
            if (err != 0) return err;
            if (count > MaxPMIDs) return ERR_TOO_MANY;
            pmids = new List<byte>(ids).GetRange(0, count);
            return 0;
        }

        public static uint I8120PM_GetCANStatus(byte slot, ref byte status)
        {
            uint err = Check(slot);
            if (err == 0) status = 0;
            return err;
        }

        public static uint I8120PM_GetPowerMeterStatus(byte slot, byte id, ref byte status)
        {
            uint err = Check(slot);
            if (err == 0) status = (byte)(meters.ContainsKey(id) ? 0 : 1);
            return err;
        }

        public static uint I8120PM_ReadAllData_FLOAT(byte slot, byte id, ref ushort count, float[] data)
        {
            uint err = Check(slot);
            if (err != 0) return err;
            if (autoResp) Poll();
            Meter m;
            if (!meters.TryGetValue(id, out m)) return ERR_NO_METER;
            m.Data.CopyTo(data, 0);
            count = (ushort)m.Data.Length;
            return 0;
        }

        public static uint I8120PM_GetRatioCMD(byte slot, byte id) { return Request(slot, "Ratio", id); }

        public static uint I8120PM_GetRatioValue(byte slot, byte id, ref ushort meterRatio, ref ushort ptRatio, ref ushort ctRatio)
        {
            uint err = Reply(slot, "Ratio", id);
            if (err != 0) return err;
            Meter m = meters[id];
            meterRatio = m.MeterRatio; ptRatio = m.PTRatio; ctRatio = m.CTRatio;
            return 0;
        }

        public static uint I8120PM_SetRatioCMD(byte slot, byte id, ushort meterRatio, ushort ptRatio, ushort ctRatio)
        {
            uint err = Request(slot, "SetRatio", id);
            Meter m;
            if (err == 0 && meters.TryGetValue(id, out m))
            {
                m.MeterRatio = meterRatio; m.PTRatio = ptRatio; m.CTRatio = ctRatio;
            }
            return err;
        }

        public static uint I8120PM_SetRatioResp(byte slot, byte id, ref ulong status)
        {
            uint err = Reply(slot, "SetRatio", id);
            if (err == 0) status = 0;
            return err;
        }

        public static uint I8120PM_GetPMFirmVerCMD(byte slot, byte id) { return Request(slot, "FirmVer", id); }

        public static uint I8120PM_GetPMFirmVerValue(byte slot, byte id, ref ushort version)
        {
            uint err = Reply(slot, "FirmVer", id);
            if (err == 0) version = meters[id].Firmware;
            return err;
        }

        public static uint I8120PM_SetNewPMIDCMD(byte slot, byte oldId, byte newId)
        {
            uint err = Check(slot);
            if (err == 0 && meters.ContainsKey(oldId) && !meters.ContainsKey(newId))
            {
                meters[newId] = meters[oldId];
                meters.Remove(oldId);
                replies.Add("NewID" + newId);
            }
            return err;
        }

        public static uint I8120PM_SetNewPMIDResp(byte slot, byte newId, ref ulong status)
        {
            uint err = Reply(slot, "NewID", newId);
            if (err == 0) status = 0;
            return err;
        }
    }
}
