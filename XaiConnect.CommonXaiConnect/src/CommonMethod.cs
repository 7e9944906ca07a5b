/*
 * Builds a "Class.Method" label from the given class name and the method that called
 * GetMethodName.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class
{
    /// <summary>
    /// 共通メソッド
    /// </summary>
    public class CommonMethod
    {
        /// <summary>
        /// 呼出し元のメソッド名を取得する
        /// </summary>
        /// <param name="className">呼出し元のクラス名</param>
        /// <returns>クラス名.メソッド名</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMethodName(string className)
        {
            // StackFrame(1) is the caller's frame; NoInlining keeps this method in a frame of its
            // own, so index 1 points at the caller.
            return className + "." + new StackFrame(1).GetMethod().Name;
        }
    }
}
