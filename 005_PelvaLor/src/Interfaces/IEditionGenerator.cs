using System.Runtime.InteropServices;

namespace PelvaLor.Interfaces
{
    /// <summary>
    /// With no class interface generated, only these members are visible to COM. The DispIds must
    /// stay stable for late-bound callers.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IEditionGenerator
    {
        /// <summary>
        /// Generates a Professional edition product key
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        [DispId(1)]
        string GenerateProfKey(string code);

        /// <summary>
        /// Generates an Ultimate edition product key
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        [DispId(2)]
        string GenerateUltimateStdKey(string code);

        /// <summary>
        /// Generates an Enterprise edition product key
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        [DispId(3)]
        string GenerateUltimateEntKey(string code);

        /// <summary>
        /// Returns "" when the inputs have the wrong lengths or a char pair sums outside the
        /// alphabet.
        /// </summary>
        [DispId(4)]
        string GenerateOverrideKey(string refNum, string serialNum);
    }
}
