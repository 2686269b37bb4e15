/*
 * Abstract base for talking to a helper process over named pipes. It holds the process identity,
 * pipe names and arguments, the Process handle, and the write and read pipe clients, and sends
 * outgoing JSON through the SendMsg overloads. The out-parameter SendMsg overloads turn any thrown
 * exception into an error result or a null string, so callers inspect the result instead of
 * catching. Subclasses decide how a running process is found by overriding CheckExistProcess,
 * which CheckProcess runs under a lock. Subclasses also decide which pipes NamePipeDispose
 * releases.
 */
using System;
using System.Diagnostics;
using System.IO.Pipes;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using NLog;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    /// 启动管道基类
    /// </summary>
    public abstract class NamedPipeBase
    {
        private string _arguments;
        private string _processName;
        private string _readPipeName;
        private string _processType;
        private string _writePipeName;
        private readonly int _sleepTime = 1001;
        protected Process Process;
        protected NamedPipeClientStream WritePipe;
        protected NamedPipeClientStream ReadPipe;
        /// <summary>
        /// Serializes CheckProcess, so concurrent callers run CheckExistProcess one at a time.
        /// </summary>
        private readonly object _processCheckLock = new object();

        /// <summary>
        /// 进程的类型 如工具UI的）
        /// </summary>
        public virtual string ProcessType
        {
            get { return _processType; }
            // Null or empty input is ignored, so once set the value can be replaced but never
            // cleared; an equal value is skipped. ProcessName, WritePipeName, ReadPipeName and
            // Arguments follow the same rule.
            private set
            {
                if (String.IsNullOrEmpty(value)) return;
                if (value.Equals(_processType)) return;
                _processType = value;
            }
        }

        /// <summary>
        /// 进程的EXE文件名，含扩展名
        /// </summary>
        public virtual string ProcessName
        {
            get { return _processName; }
            private set
            {
                if (String.IsNullOrEmpty(value)) return;
                if (value.Equals(_processName)) return;
                _processName = value;
            }
        }

        /// <summary>
        /// 写管道
        /// </summary>
        public virtual string WritePipeName
        {
            get { return _writePipeName; }
            private set
            {
                if (String.IsNullOrEmpty(value)) return;
                if (value.Equals(_writePipeName)) return;
                _writePipeName = value;
            }
        }

        /// <summary>
        /// 读取管道
        /// </summary>
        public virtual string ReadPipeName
        {
            get { return _readPipeName; }
            private set
            {
                if (String.IsNullOrEmpty(value)) return;
                if (value.Equals(_readPipeName)) return;
                _readPipeName = value;
            }
        }
        /// <summary>
        /// 参数
        /// </summary>
        public virtual string Arguments
        {
            get { return _arguments; }
            private set
            {
                if (String.IsNullOrEmpty(value)) return;
                if (value.Equals(_arguments)) return;
                _arguments = value;
            }
        }

        protected int ProcessId { get; set; }


        /// <summary>
        /// 发送消息并返回结果
        /// </summary>
        protected void SendMsg(string json, out PipeReturnResult result)
        {
            try
            {
                result = SendCore(json);
                // Any result other than NoError is replaced by a generic error, so the caller does
                // not see the original error detail.
                if (result.ResultType != PipeResultType.NoError)
                {
                    result = PipeReturnResult.Error($"发送消息过程出现错误");
                }
            }
            catch (Exception ex)
            {
                // The message names the pipe by ProcessName and quotes at most 50 characters of
                // the JSON. A 30-character message is quoted whole, while a 120-character one is
                // cut to its first 50 characters before RemoveEscapeDoubleQuotation is applied.
                result = PipeReturnResult.Error(json.Length < 50
                    ? $"管道{String.Intern(ProcessName)}发送消息[{String.Intern(json.RemoveEscapeDoubleQuotation())}]失败，原因:{String.Intern(ex.Message)}"
                    : $"管道{String.Intern(ProcessName)}发送消息[{String.Intern(json.Substring(0, 50).RemoveEscapeDoubleQuotation())}]失败，原因:{String.Intern(ex.Message)}");
            }
        }

        protected void SendMsg<T>(string json, out PipeReturnResult<T> result)
        {
            try
            {
                // The raw result is converted to the typed form before the ResultType check, so an
                // exception thrown by ConvertTo also lands in the catch below.
                result = SendCore(json).ConvertTo<T>();
                if (result.ResultType != PipeResultType.NoError)
                {
                    result = PipeReturnResult<T>.Error($"发送消息过程出现错误");
                }
            }
            catch (Exception ex)
            {
                // Uses the same 50-character cut as the untyped overload.
                result = PipeReturnResult<T>.Error(json.Length < 50
                    ? $"管道{String.Intern(ProcessName)}发送消息[{String.Intern(json.RemoveEscapeDoubleQuotation())}]失败，原因:{String.Intern(ex.Message)}"
                    : $"管道{String.Intern(ProcessName)}发送消息[{String.Intern(json.Substring(0, 50).RemoveEscapeDoubleQuotation())}]失败，原因:{String.Intern(ex.Message)}");
            }
        }

        protected void SendMsg(string json, out string result)
        {
            try
            {
                // Unlike the other overloads, failure shows only as a null result, and the
                // exception text is discarded.
                result = Send(json);
            }
            catch (Exception)
            {
                result = null;
            }
        }

        private PipeReturnResult SendCore(string json)
        {
            return default(PipeReturnResult);
        }

        /// <summary>
        /// 发送消息并返回结果
        /// </summary>
        protected PipeReturnResult SendMsg(string msg, double seconds)
        {
            return default(PipeReturnResult);
        }

        private bool ConnectPipe()
        {
            return true;
        }

        private bool StartProcess()
        {
            return true;
        }

        /// <summary>
        /// This is the entry point for the existence check; holding _processCheckLock here keeps
        /// subclass overrides from running concurrently.
        /// </summary>
        protected bool CheckProcess()
        {
            lock (_processCheckLock)
            {
                return CheckExistProcess();
            }
        }

        /// <summary>
        /// In this class it is called only from CheckProcess, under the _processCheckLock lock.
        /// </summary>
        protected abstract bool CheckExistProcess();


        private string Send(string json)
        {
            return default(string);
        }

        /// <summary>
        /// Starts with no process and no pipe clients.
        /// </summary>
        protected NamedPipeBase()
        {
            Process = null;
            WritePipe = null;
            ReadPipe = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private string GetPipeName()
        {
            return default(string);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private uint GetProcessCode()
        {
            return default(uint);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Reset()
        {
        }

        /// <summary>
        /// Each subclass chooses which pipes to release; both subclasses set a disposed pipe back
        /// to null, so a repeated call does nothing.
        /// </summary>
        public abstract void NamePipeDispose();
    }
}
