/*
 * Wraps a native sound-level library instance behind a disposable class, with settings holders and
 * option enums alongside. CSpl creates the native instance in its constructor and keeps it in _p.
 * Each public method checks that handle, then forwards the call with it to the matching SplNative
 * import. Dispose destroys the instance and nulls the handle, after which every method refuses to
 * run.
 */
using System;
using System.Runtime.InteropServices;

namespace MELVETOR
{
    /// <summary>
    /// iOptions is meant to be a bitwise OR of E_SPL_OPTS values, and the weighting fields hold
    /// E_SPL_WEIGHT values stored as plain ints.
    /// </summary>
    public class XSPLParams
    {
        public int iOptions;            // E_SPL_OPTS_DO_POWER etc. see below
        public int eWeighting;          // E_SPL_WEIGHT ...
        public int eWeightingForLEQ;
        public int eWeightingForPeak;

        public float fSec;      // Moving avg time window 
        public float fSecPeakHold;
    }
    /// <summary>
    /// The pointer fields are raw unmanaged pointers; this class neither allocates nor frees what
    /// they point to, so whoever assigns them owns that memory.
    /// </summary>
    public class XSPLBufs
    {
        public int nSamples;    // sample buf size

        unsafe public float* faPower;
        unsafe public float* pfSPL;
        unsafe public float* pfSPLForLEQ;
        unsafe public float* pfSPLPeak;
    };

    internal static unsafe class SplNative
    {
        [DllImport("SPL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void* SplCreateInst();

        [DllImport("SPL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SplDestroyInst(void* p);

        [DllImport("SPL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SplSetSampleRate(void* p, float fSampleRate);

        [DllImport("SPL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SplReset(void* p);

        [DllImport("SPL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SplResetPeak(void* p);

        [DllImport("SPL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SplUpdate(void* p, float* faSigBuf, int nSamples, float fGain);
    }

    public unsafe class CSpl : IDisposable
    {
        /// <summary>
        /// Opaque native handle; null is the disposed state every method checks.
        /// </summary>
        void* _p;
        public CSpl()
        {
            // Every other method passes _p to the native library; after Dispose it is null and
            // they throw ObjectDisposedException instead.
            _p = SplNative.SplCreateInst();
        }

        /// <summary>
        /// Clearing _p after destroying makes later calls fail with ObjectDisposedException.
        /// </summary>
        private void Destroy()
        {
            SplNative.SplDestroyInst(_p);
            _p = null;
        }

        public void SetSampleRate(float fSampleRate)
        {
            if (_p == null) throw new ObjectDisposedException(GetType().Name);
            SplNative.SplSetSampleRate(_p, fSampleRate);
        }
        public void Reset()
        {
            if (_p == null) throw new ObjectDisposedException(GetType().Name);
            SplNative.SplReset(_p);
        }
        public void ResetPeak()
        {
            if (_p == null) throw new ObjectDisposedException(GetType().Name);
            SplNative.SplResetPeak(_p);
        }
        /// <summary>
        /// The buffer pointer goes to native code unchanged, so the caller must keep it fixed and
        /// valid for the whole call.
        /// </summary>
        public void Update(float* faSigBuf, int nSamples, float fGain)
        {
            if (_p == null) throw new ObjectDisposedException(GetType().Name);
            SplNative.SplUpdate(_p, faSigBuf, nSamples, fGain);
        }

        /// <summary>
        /// The native instance is released only when disposing is true; a repeated call finds _p
        /// null and does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _p != null)
            {
                SplNative.SplDestroyInst(_p);
                _p = null;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    };
    /// <summary>
    /// Values are distinct bits meant to be combined, e.g. DO_POWER | DO_PEAK gives 0x9.
    /// </summary>
    public enum E_SPL_OPTS
    {
        E_SPL_OPTS_DO_PEAK_HOLD = 0x10,
        E_SPL_OPTS_DO_PEAK = 0x8,
        E_SPL_OPTS_DO_FULL_SCAN = 0x4,
        E_SPL_OPTS_DO_POWER_SPEC = 0x2,
        E_SPL_OPTS_DO_POWER = 0x1,
    }
    /// <summary>
    /// Unlike E_SPL_OPTS these are sequential values, so only one weighting can be chosen per
    /// field.
    /// </summary>
    public enum E_SPL_WEIGHT
    {
        E_SPL_WEIGHT_C =  0x3,
        E_SPL_WEIGHT_B =  0x2,
        E_SPL_WEIGHT_A =  0x1,
        E_SPL_WEIGHT_NONE = 0x0
    }
}
