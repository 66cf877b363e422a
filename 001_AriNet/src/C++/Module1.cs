/*
 * Provides module load and unload bookkeeping, a reference-counted lock, and a Win32 serial-port
 * layer with a per-control transaction log. LoadModule counts the app domain and runs module
 * initialization; on failure it rolls back through CleanupOnFailure and rethrows with the stage
 * message kept in a GCHandle-backed string root. DomainUnload runs the app-domain exit callbacks
 * once and clears default-domain state when the last domain leaves. Port functions act on a
 * CCommPort whose settings default to uint.MaxValue ("unset"), and overlapped reads and writes
 * step through states 2, 1 and 0. Control functions wrap a port, record errors and start times,
 * and keep a 32-slot ring of sent and received frames.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using AlnoNex.Ari.Native;

internal partial class Module1
{
	/// <summary>
	/// Set to 1 by the Interlocked.Exchange in DomainUnload so exit callbacks run at most once
	/// until ResetUninitializeStarted clears it; FixedAddressValueType keeps each of these statics
	/// at one address for its whole lifetime.
	/// </summary>
	[FixedAddressValueType]
	internal static int uninitializeStarted;
	[FixedAddressValueType]
	internal static Progress.State vtablesState;
	[FixedAddressValueType]
	internal static bool defaultDomainInitialized;
	[FixedAddressValueType]
	internal static Progress.State nativeState;
	/// <summary>
	/// DomainUnload does nothing while this is 0; ResetModuleLoaded puts it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int moduleLoaded;
	[FixedAddressValueType]
	internal static Progress.State perAppDomainState;
	[FixedAddressValueType]
	internal static Progress.State perProcessState;
	/// <summary>
	/// Capacity that _initatexit_app_domain records (32) for the list between the begin and end
	/// pointers below.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;
	/// <summary>
	/// Holds the value returned by _encode_pointer, not a raw address; begin equal to end means the
	/// list is empty.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;
	/// <summary>
	/// Raw GCHandle value for the shared lock object, or null when there is none; GetLockHandle
	/// turns it back into a GCHandle.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* lockHandle;
	/// <summary>
	/// Counts AddLockRef calls not yet matched by RemoveLockRef or ReleaseLockRef; the lock object
	/// is released when it reaches 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _getFiberPtrId();

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_amsg_exit", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _amsg_exit(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void __security_init_cookie();

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "Sleep", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint p0);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ThrowModuleLoadException", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowModuleLoadException(string p0, Exception p1);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ThrowModuleLoadException", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowModuleLoadException(string p0);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ReportModuleLoadError", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ReportModuleLoadError();

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ThrowNestedModuleLoadException", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowNestedModuleLoadException(Exception p0, Exception p1);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "RegisterModuleUninitializer", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void RegisterModuleUninitializer(EventHandler p0);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_cexit", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _cexit();

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_encode_pointer", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _encode_pointer(void* p0);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_decode_pointer", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _decode_pointer(void* p0);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_encoded_null", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _encoded_null();

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__FrameUnwindFilter", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetLocalTime", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void GetLocalTime(_SYSTEMTIME* p0);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "WaitForSingleObject", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint WaitForSingleObject(void* p0, uint p1);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetTickCount", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint GetTickCount();

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memcmp", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int memcmp(void* p0, void* p1, uint p2);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memset", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* memset(void* p0, int p1, uint p2);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memcpy", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* memcpy(void* p0, void* p1, uint p2);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetLastError", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint GetLastError();

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void delete(void* p0);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* @new(uint p0);

	/// <summary>
	/// Used by SetPortDtr and SetPortRts with the Win32 SETDTR/CLRDTR and SETRTS/CLRRTS codes.
	/// </summary>
	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "EscapeCommFunction", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int EscapeCommFunction(void* p0, uint p1);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetCommModemStatus", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int GetCommModemStatus(void* p0, uint* p1);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "SetCommTimeouts", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int SetCommTimeouts(void* p0, _COMMTIMEOUTS* p1);

	/// <summary>
	/// WriteFile and ReadFile take an OVERLAPPED pointer; the byte counts of pending calls are
	/// collected later through GetOverlappedResult.
	/// </summary>
	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "WriteFile", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int WriteFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetOverlappedResult", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int GetOverlappedResult(void* p0, _OVERLAPPED* p1, uint* p2, int p3);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "ResetEvent", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int ResetEvent(void* p0);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "ReadFile", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int ReadFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetCommTimeouts", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int GetCommTimeouts(void* p0, _COMMTIMEOUTS* p1);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "SetCommState", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int SetCommState(void* p0, _DCB* p1);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetCommState", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int GetCommState(void* p0, _DCB* p1);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "PurgeComm", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int PurgeComm(void* p0, uint p1);

	/// <summary>
	/// A failed CreateFileW returns the -1 handle that ConstructPort, IsPortOpen and ClosePort
	/// treat as "no port open".
	/// </summary>
	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "CreateFileW", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* CreateFileW(char* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "CloseHandle", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int CloseHandle(void* p0);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "CreateEventW", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* CreateEventW(_SECURITY_ATTRIBUTES* p0, int p1, int p2, char* p3);

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInDllMain()
	{
		// __native_dllmain_reason holds uint.MaxValue whenever no DllMain call is in progress; 1
		// and 0 are the Win32 process attach and detach reasons tested below.
		return __native_dllmain_reason != uint.MaxValue;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInProcessAttach()
	{
		return __native_dllmain_reason == 1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInProcessDetach()
	{
		return __native_dllmain_reason == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInVcclrit()
	{
		return __native_vcclrit_reason != uint.MaxValue;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsSafeForManagedCode()
	{
		// Managed code is refused only inside DllMain during process attach or detach, and not
		// under vcclrit. For example, reason 2 (thread attach) falls through to the third test and
		// returns true.
		if (__native_dllmain_reason == uint.MaxValue)
		{
			return true;
		}
		if (__native_vcclrit_reason != uint.MaxValue)
		{
			return true;
		}
		if (__native_dllmain_reason != 1 && __native_dllmain_reason != 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Ignores cookie and returns 0; GC.KeepAlive on a boxed constant has no other effect.
	/// </summary>
	internal unsafe static int DoNothing(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		// Initialization is needed if the default domain is still uninitialized for the process,
		// or if native startup has neither run nor begun.
		if (IsDefaultDomainUninitialized() && !perProcessInitialized)
		{
			return true;
		}
		if (IsNativeUninitialized() && !nativeInitialized && __native_startup_state == __enative_startup_state.__uninitialized)
		{
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsUninitialization()
	{
		return uninitializationNeeded;
	}

	internal static void ResetModuleLoaded()
	{
		moduleLoaded = 0;
	}

	internal static void ResetUninitializeStarted()
	{
		uninitializeStarted = 0;
	}

	internal static void ResetDefaultDomainInitialized()
	{
		defaultDomainInitialized = false;
	}

	internal static void ResetPerAppDomainState()
	{
		perAppDomainState = Progress.State.None;
	}

	internal static void ResetNativeState()
	{
		nativeState = Progress.State.None;
	}

	internal static void ResetPerProcessState()
	{
		perProcessState = Progress.State.None;
	}

	internal static void ResetVtablesState()
	{
		vtablesState = Progress.State.None;
	}

	internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* languageSupport)
	{
		// The stage message is stored before the work, so any exception from
		// SetDefaultDomainInitialized is reported with this text by LoadModule.
		SetStringRoot((StringRoot*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		SetDefaultDomainInitialized();
	}

	[DebuggerStepThrough]
	internal unsafe static void InitializeUninitializer(LanguageSupport* languageSupport)
	{
		// DomainUnload is registered as the handler that RegisterModuleUninitializer will raise
		// when the domain unloads.
		SetStringRoot((StringRoot*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(DomainUnload);
	}

	internal static void UninitializeAppDomain()
	{
		_app_exit_callback();
	}

	internal unsafe static int UninitializeDefaultDomain(void* cookie)
	{
		// Runs the process exit callbacks first, then clears the per-process flag so a later load
		// initializes again.
		_exit_callback();
		perProcessInitialized = false;
		// cexitRequired guards _cexit so it runs once; resetting __native_startup_state allows
		// native startup to run again.
		if (cexitRequired)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			cexitRequired = false;
		}
		nativeInitialized = false;
		return 0;
	}

	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void DomainUnload(object source, EventArgs arguments)
	{
		// Exchange returns the old value, so only the first caller after a load sees 0 and runs
		// the callbacks; an unloaded module skips everything.
		if (moduleLoaded != 0 && Interlocked.Exchange(ref uninitializeStarted, 1) == 0)
		{
			// The count is taken before the callbacks run, so the decision about the last domain
			// does not depend on whether they succeed.
			bool isLast = Interlocked.Decrement(ref appDomainCount) == 0;
			_app_exit_callback();
			if (isLast)
			{
				ResetDefaultDomainInitialized();
			}
		}
	}

	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void CleanupOnFailure(LanguageSupport* languageSupport, Exception innerException)
	{
		try
		{
			// Undoes the increment made in LoadModule. If this was the only domain, the
			// default-domain flag is cleared so the next load starts over.
			bool flag = Interlocked.Decrement(ref appDomainCount) == 0;
			UninitializeAppDomain();
			if (flag)
			{
				ResetDefaultDomainInitialized();
			}
		}
		catch (Exception arg2)
		{
			// An exception during cleanup is raised together with the original load failure, so
			// neither is lost.
			ThrowNestedModuleLoadException(innerException, arg2);
		}
		catch
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void LoadModule(LanguageSupport* languageSupport)
	{
		// Records whether appDomainCount was incremented, so the failure path decrements it only
		// when it was.
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetStringRoot((StringRoot*)languageSupport, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			// The empty try with a finally inside a constrained region makes the increment and
			// flag update run without interruption by a thread abort, keeping count and flag
			// consistent.
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref appDomainCount);
				flag = true;
			}
			InitializeModule(languageSupport);
		}
		catch (Exception stateOfTheWorld)
		{
			if (flag)
			{
				CleanupOnFailure(languageSupport, stateOfTheWorld);
			}
			// The message reported is whichever stage text was last stored in the string root
			// before the failure.
			ThrowModuleLoadException(GetStringRoot((StringRoot*)languageSupport), stateOfTheWorld);
		}
		catch
		{
			if (flag)
			{
				CleanupOnFailure(languageSupport, null);
			}
			ThrowModuleLoadException(GetStringRoot((StringRoot*)languageSupport), null);
		}
	}

	internal unsafe static LanguageSupport* ConstructLanguageSupport(LanguageSupport* languageSupport)
	{
		// The StringRoot sits at the start of LanguageSupport, which is why the cast works; this
		// must run before any SetStringRoot or GetStringRoot call.
		AllocateStringRoot((StringRoot*)languageSupport);
		return languageSupport;
	}

	internal unsafe static void DestructLanguageSupport(LanguageSupport* languageSupport)
	{
		FreeStringRoot((StringRoot*)languageSupport);
	}

	[DebuggerStepThrough]
	internal unsafe static StringRoot* AllocateStringRoot(StringRoot* root)
	{
		// Allocates a handle with no target and writes its value as an int into the first bytes of
		// root, where the other StringRoot functions read it.
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)root = (int)intPtr.ToPointer();
		return root;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeStringRoot(StringRoot* root)
	{
		// Rebuilds the GCHandle from the stored int, frees it, and zeroes the slot so the freed
		// handle is not reused.
		IntPtr hnd = new IntPtr(*(int*)root);
		GCHandle gCHandle = GCHandle.FromIntPtr(hnd);
		gCHandle.Free();
		*(int*)root = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static StringRoot* SetStringRoot(StringRoot* root, string value)
	{
		IntPtr hnd = new IntPtr(*(int*)root);
		GCHandle gCHandle = GCHandle.FromIntPtr(hnd);
		// Only the target changes; the handle stored in root stays the same, so LanguageSupport
		// needs no update.
		gCHandle.Target = value;
		return root;
	}

	internal unsafe static string GetStringRoot(StringRoot* root)
	{
		IntPtr hnd = new IntPtr(*(int*)root);
		GCHandle gCHandle = GCHandle.FromIntPtr(hnd);
		return (string)gCHandle.Target;
	}

	[DebuggerStepThrough]
	internal unsafe static ValueType GetLockHandle()
	{
		// Returns a boxed GCHandle when a lock handle exists, otherwise null.
		if (lockHandle != null)
		{
			IntPtr hnd = new IntPtr(lockHandle);
			return GCHandle.FromIntPtr(hnd);
		}
		return null;
	}

	[DebuggerStepThrough]
	internal unsafe static void SetLockObject(object value)
	{
		lockHandle = null;
		StoreLockObject(value);
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockInitialized()
	{
		return GetLockObject() != null;
	}

	[DebuggerStepThrough]
	internal unsafe static void AddLockRef()
	{
		// The first reference creates a fresh lock object and resets the count, so the count
		// starts at 1 after the increment below.
		if (!IsLockInitialized())
		{
			object value = new object();
			lockHandle = null;
			StoreLockObject(value);
			lockRefCount = 0;
		}
		lockRefCount++;
	}

	[DebuggerStepThrough]
	internal static void RemoveLockRef()
	{
		lockRefCount--;
		if (lockRefCount == 0)
		{
			ReleaseLockObject();
		}
	}

	[DebuggerStepThrough]
	internal static void EnterLock()
	{
		// Assumes the lock object exists; TryEnterLock and TryExitLock check first and return
		// false when it does not.
		Monitor.Enter(GetLockObject());
	}

	[DebuggerStepThrough]
	internal static void ExitLock()
	{
		Monitor.Exit(GetLockObject());
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (IsLockInitialized())
		{
			Monitor.Enter(GetLockObject());
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (IsLockInitialized())
		{
			Monitor.Exit(GetLockObject());
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeLock()
	{
		// Adds a reference, then reports whether a lock object now exists; the atexit initializers
		// depend on this result.
		AddLockRef();
		return IsLockInitialized();
	}

	[DebuggerStepThrough]
	internal static void ReleaseLockRef()
	{
		// Same steps as RemoveLockRef: the object is released only when the last reference goes.
		lockRefCount--;
		if (lockRefCount == 0)
		{
			ReleaseLockObject();
		}
	}

	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		// The exit list is created only when the lock is available; otherwise 0 is returned and
		// the list pointers are left unchanged.
		if (InitializeLock() == flag)
		{
			// Reserves 128 bytes and records a capacity of 32 entries; begin and end both hold the
			// encoded start, so the list is empty.
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_m = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32u;
			result = 1;
		}
		return result;
	}

	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool flag = true;
		// Unlike _initatexit_m, this returns 1 even when the lock could not be set up and no list
		// was allocated.
		if (InitializeLock() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		// The pointer value is treated as a metadata token, resolved to a method of this module,
		// and the method's native entry point is returned.
		IntPtr functionPointer = GetThisModuleHandle().ResolveMethodHandle((int)(void*)methodToken).GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}

	internal unsafe static void DestroyControl(CAri3T_Control* control)
	{
		// Interface type 1 means a port is in use, so it is closed before the port object is
		// destroyed and freed (flag 1).
		if (control->IfType == 1)
		{
			ClosePort(control->Port);
		}
		CCommPort* ptr = control->Port;
		if (ptr != null)
		{
			DeletePortObject(ptr, 1u);
		}
	}

	internal unsafe static void* DeletePortObject(CCommPort* port, uint flags)
	{
		DestructPort(port);
		// Bit 0 of flags selects whether memory is freed after destruction; the same address is
		// returned in either case.
		if ((flags & 1) != 0)
		{
			delete(port);
		}
		return port;
	}

	internal unsafe static int GetInterfaceType(CAri3T_Control* control)
	{
		return control->IfType;
	}

	internal unsafe static int CloseInterface(CAri3T_Control* control)
	{
		int result;
		// Type 0 means no interface is open, so nothing is done; otherwise the port is closed and
		// the type reset. Both paths return 0.
		if (control->IfType == 0)
		{
			result = 0;
		}
		else
		{
			CloseControlPort(control);
			control->IfType = 0;
			result = 0;
		}
		return result;
	}

	internal unsafe static void ClearErrorCode(CAri3T_Control* control)
	{
		control->ErrorCode = 0;
	}

	internal unsafe static void SetErrorCode(CAri3T_Control* control, int ErrorCode)
	{
		control->ErrorCode = ErrorCode;
	}

	internal unsafe static int GetErrorCode(CAri3T_Control* control)
	{
		return control->ErrorCode;
	}

	internal unsafe static void StoreLastError(CAri3T_Control* control)
	{
		// Copies the Win32 last error into the control, so this must run before any other API call
		// overwrites it.
		int errorCode = (int)GetLastError();
		SetErrorCode(control, errorCode);
	}

	internal unsafe static void StartClock(CAri3T_Control* control)
	{
		// The tick count is stored as an int; GetElapsedTicks reads it back as uint, so no bits
		// are lost.
		control->ClockCounter = (int)GetTickCount();
	}

	internal unsafe static uint GetElapsedTicks(CAri3T_Control* control)
	{
		uint tickCount = GetTickCount();
		uint result;
		// Handles wraparound of the 32-bit tick counter. For example, start 0xFFFFFFF0 and now
		// 0x10 gives 0xF + 0x10 + 1 = 32 ticks; equal values give 0 because the sum wraps.
		if (tickCount > (uint)control->ClockCounter)
		{
			result = tickCount - (uint)control->ClockCounter;
		}
		else
		{
			uint num = uint.MaxValue - (uint)control->ClockCounter;
			result = num + tickCount + 1;
		}
		return result;
	}

	internal unsafe static void SetRsTimeoutMode(CAri3T_Control* control, int OnOff)
	{
		control->RsTimeoutMode = OnOff;
	}

	internal unsafe static void CloseControlPort(CAri3T_Control* control)
	{
		if (IsPortOpen(control->Port) == 1)
		{
			ClosePort(control->Port);
		}
	}

	internal unsafe static int WriteControlPort(CAri3T_Control* control, byte* pbWriteData, ushort siz)
	{
		// Passes 0 as the last WritePort argument and returns its result unchanged.
		return WritePort(control->Port, pbWriteData, siz, 0);
	}

	internal unsafe static void PurgeControlPort(CAri3T_Control* control)
	{
		PurgePort(control->Port);
	}

	internal unsafe static void ClearTransLog(CAri3T_Control* control)
	{
		// Indices of -1 mean nothing has been written or read yet; all 32 slots are marked invalid
		// and zeroed.
		control->TdwWriteDeleteIndex = -1;
		control->TdwWriteIndex = -1;
		control->TdwPosOverflow = 0;
		for (ushort index = 0; index < 32; index++)
		{
			control->Trans[index].BufLen = 0;
			control->Trans[index].Valid = 0;
			memset(control->Trans[index].Buf, 0, 256u);
		}
	}

	internal unsafe static void AddTransLog(CAri3T_Control* control, byte SendRecv, ushort Length, byte* pData)
	{
		// The increments are checked, so a short overflow throws instead of wrapping, although
		// indices stay below 32 in practice.
		control->TdwWriteIndex = checked((short)(control->TdwWriteIndex + 1));
		if (control->TdwWriteIndex >= 32)
		{
			control->TdwWriteIndex = 0;
			control->TdwPosOverflow = 1;
		}
		// Once the ring has wrapped, catching up with the read index drops the oldest unread entry
		// by moving the read index forward.
		if (control->TdwPosOverflow == 1 && control->TdwWriteIndex == control->TdwWriteDeleteIndex)
		{
			control->TdwWriteDeleteIndex = checked((short)(control->TdwWriteDeleteIndex + 1));
			if (control->TdwWriteDeleteIndex >= 32)
			{
				control->TdwWriteDeleteIndex = 0;
			}
		}
		_AriTransLog* ptr = control->Trans + control->TdwWriteIndex;
		// The SYSTEMTIME occupies the start of each entry; ReadTransLog copies those first 16
		// bytes back out as the date.
		GetLocalTime((_SYSTEMTIME*)ptr);
		ptr->Valid = 1;
		ptr->User = SendRecv;
		// Data longer than a slot is cut off; for example, 300 bytes keeps the first 256 and
		// records BufLen 256.
		if (Length > 256)
		{
			Length = 256;
		}
		// Zeroing first keeps bytes from an older, longer frame out of the unused tail.
		memset(ptr->Buf, 0, 256u);
		memcpy(ptr->Buf, pData, (uint)Length);
		ptr->BufLen = Length;
	}

	internal unsafe static int ReadTransLog(CAri3T_Control* control, _SYSTEMTIME* pDate, byte* pSendRecv, ushort* pwLength, byte* pData)
	{
		int result = 0;
		// Returns 0 when nothing has been logged since ClearTransLog.
		if (control->TdwWriteIndex == -1)
		{
			return result;
		}
		_AriTransLog* ptr = control->Trans + control->TdwWriteIndex;
		// Each read clears Valid, so an invalid newest entry means every entry has already been
		// read.
		if (ptr->Valid == 0)
		{
			return result;
		}
		// On the first read, the oldest entry is the slot after the newest if the ring has
		// wrapped, else slot 0. For example, after 33 adds the newest is 0 and reading starts at
		// 1.
		if (control->TdwWriteDeleteIndex == -1)
		{
			if (control->TdwPosOverflow == 1)
			{
				control->TdwWriteDeleteIndex = checked((short)(control->TdwWriteIndex + 1));
			}
			else
			{
				control->TdwWriteDeleteIndex = 0;
			}
		}
		else
		{
			control->TdwWriteDeleteIndex = checked((short)(control->TdwWriteDeleteIndex + 1));
		}
		// The read index is advanced before the validity check below; after 32 it wraps to slot 0.
		if (control->TdwWriteDeleteIndex >= 32)
		{
			control->TdwWriteDeleteIndex = 0;
		}
		ptr = control->Trans + control->TdwWriteDeleteIndex;
		if (ptr->Valid == 0)
		{
			return result;
		}
		memcpy(pDate, ptr, 16u);
		*pSendRecv = ptr->User;
		// *pwLength is in/out: the caller's capacity in, the copied length out. With BufLen 40,
		// capacity 100 yields 40; capacity 10 copies 10, and the rest is lost once Valid is
		// cleared.
		if (*pwLength > ptr->BufLen)
		{
			*pwLength = ptr->BufLen;
		}
		memcpy(pData, ptr->Buf, (uint)(*pwLength));
		ptr->Valid = 0;
		result = 1;
		return result;
	}

	internal unsafe static void* DeleteControl(CAri3T_Control* control, uint flags)
	{
		// Same pattern as DeletePortObject: the control is torn down, and freed only when bit 0 of
		// flags is set.
		DestroyControl(control);
		if ((flags & 1) != 0)
		{
			delete(control);
		}
		return control;
	}

	internal unsafe static CCommPort* ConstructPort(CCommPort* port)
	{
		// -1 marks "no port open" and uint.MaxValue marks each setting as unset, so
		// ApplyPortSettings leaves those DCB fields as read from the device.
		port->m_hCom = (void*)(-1);
		port->m_wFncError = 0;
		port->m_dwLastError = 0u;
		port->m_wRcvErrors = 0;
		port->m_dwBps = uint.MaxValue;
		port->m_dwDatabits = uint.MaxValue;
		port->m_dwParity = uint.MaxValue;
		port->m_dwStopbits = uint.MaxValue;
		port->m_dwFlowControl = uint.MaxValue;
		port->m_dwTimeout = 1u;
		port->m_osWrite.OffsetHigh = 0u;
		port->m_osWrite.Offset = 0u;
		// Each overlapped event is manual-reset and starts non-signaled, so it must be reset
		// explicitly, as CompletePortWrite and CompletePortRead do.
		port->m_osWrite.hEvent = CreateEventW(null, 1, 0, null);
		port->m_dwWritten = 0u;
		port->m_osRead.OffsetHigh = 0u;
		port->m_osRead.Offset = 0u;
		port->m_osRead.hEvent = CreateEventW(null, 1, 0, null);
		port->m_dwReceived = 0u;
		return port;
	}

	internal unsafe static void DestructPort(CCommPort* port)
	{
		// Both events are closed and nulled so a second call skips them. ClosePort then checks for
		// -1 itself.
		if (port->m_osRead.hEvent != null)
		{
			CloseHandle(port->m_osRead.hEvent);
			port->m_osRead.hEvent = null;
		}
		if (port->m_osWrite.hEvent != null)
		{
			CloseHandle(port->m_osWrite.hEvent);
			port->m_osWrite.hEvent = null;
		}
		if (port->m_hCom != null)
		{
			ClosePort(port);
		}
	}

	internal unsafe static void ApplyPortSettings(CCommPort* port)
	{
		// Overlays only the settings that were set onto the DCB last read from the device; the
		// byte-sized fields are truncated from the stored uints.
		if (port->m_dwBps != uint.MaxValue)
		{
			port->m_dcb.BaudRate = port->m_dwBps;
		}
		if (port->m_dwDatabits != uint.MaxValue)
		{
			port->m_dcb.ByteSize = (byte)port->m_dwDatabits;
		}
		if (port->m_dwParity != uint.MaxValue)
		{
			port->m_dcb.Parity = (byte)port->m_dwParity;
		}
		if (port->m_dwStopbits != uint.MaxValue)
		{
			port->m_dcb.StopBits = (byte)port->m_dwStopbits;
		}
		if (port->m_dwFlowControl != uint.MaxValue)
		{
			// Flow bit 1 turns on both XON/XOFF directions (DCB fOutX 0x100 and fInX 0x200) with
			// the port's stored XON and XOFF characters; otherwise both are cleared.
			if ((port->m_dwFlowControl & 1) != 0)
			{
				port->m_dcb.FlagsBitfield |= 0x100u;
				port->m_dcb.FlagsBitfield |= 0x200u;
				port->m_dcb.XonChar = port->m_cXonChar;
				port->m_dcb.XoffChar = port->m_cXoffChar;
			}
			else
			{
				port->m_dcb.FlagsBitfield &= ~0x100u;
				port->m_dcb.FlagsBitfield &= ~0x200u;
			}
			if ((port->m_dwFlowControl & 2) != 0)
			{
				// Flow bit 2 sets the two-bit RTS control field (mask 0x3000) to 1 and enables CTS
				// output flow control (0x4); otherwise both are cleared.
				port->m_dcb.FlagsBitfield = (port->m_dcb.FlagsBitfield & ~0x3000u) | 0x1000u;
				port->m_dcb.FlagsBitfield |= 4u;
			}
			else
			{
				port->m_dcb.FlagsBitfield &= ~0x3000u;
				port->m_dcb.FlagsBitfield &= ~4u;
			}
			if ((port->m_dwFlowControl & 4) != 0)
			{
				// Flow bit 4 enables DSR output flow control (0x8), sets the DTR control field
				// (mask 0x30) to 1, and enables DSR sensitivity (0x40).
				port->m_dcb.FlagsBitfield |= 8u;
				port->m_dcb.FlagsBitfield &= ~0x30u;
				port->m_dcb.FlagsBitfield |= 16u;
				port->m_dcb.FlagsBitfield |= 64u;
			}
			else
			{
				port->m_dcb.FlagsBitfield &= ~8u;
				port->m_dcb.FlagsBitfield &= ~0x30u;
				port->m_dcb.FlagsBitfield &= ~64u;
			}
		}
	}

	internal unsafe static int SetPortBaudRate(CCommPort* port, uint dwBPS)
	{
		port->m_dwBps = dwBPS;
		// 28 is the size of the Win32 DCB; it is set before GetCommState fills the structure,
		// which is read, merged and then written back.
		port->m_dcb.DCBlength = 28u;
		int result;
		if (GetCommState(port->m_hCom, &port->m_dcb) == 0)
		{
			result = 0;
		}
		else
		{
			ApplyPortSettings(port);
			if (SetCommState(port->m_hCom, &port->m_dcb) == 0)
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
		}
		return result;
	}

	internal unsafe static int IsPortOpen(CCommPort* port)
	{
		int result;
		// Only the -1 handle counts as closed; a null handle is reported as open.
		if (port->m_hCom == (void*)(-1))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}

	internal unsafe static void ClosePort(CCommPort* port)
	{
		// Closing is skipped for an already closed port, but the receive error count is cleared in
		// either case.
		if (port->m_hCom != (void*)(-1))
		{
			CloseHandle(port->m_hCom);
			port->m_hCom = (void*)(-1);
		}
		port->m_wRcvErrors = 0;
	}

	internal unsafe static int CompletePortWrite(CCommPort* port)
	{
		// m_nTxSize works as a state: 2 means a write is pending, 1 means its result was
		// collected, 0 means idle. A pending write is first waited for (bWait 1).
		if (port->m_nTxSize == 2)
		{
			GetPortWriteResult(port, 1);
		}
		int result;
		if (port->m_nTxSize == 1)
		{
			// The file offset advances by the bytes written, and the event is reset for the next
			// overlapped write; 1 is returned only on this path.
			port->m_osWrite.Offset += port->m_dwWritten;
			ResetEvent(port->m_osWrite.hEvent);
			port->m_nTxSize = 0;
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	internal unsafe static uint GetPortWriteResult(CCommPort* port, int bWait)
	{
		uint result;
		// The state moves from 2 to 1 even when GetOverlappedResult fails, in which case
		// uint.MaxValue is returned instead of a byte count; 0 means nothing was pending.
		if (port->m_nTxSize == 2)
		{
			port->m_nTxSize = 1;
			if (GetOverlappedResult(port->m_hCom, &port->m_osWrite, &port->m_dwWritten, bWait) == 1)
			{
				result = port->m_dwWritten;
			}
			else
			{
				result = uint.MaxValue;
			}
		}
		else
		{
			result = 0u;
		}
		return result;
	}

	internal unsafe static int CompletePortRead(CCommPort* port)
	{
		// Same 2 → 1 → 0 sequence as writes, using m_nRcvSize, m_osRead and m_dwReceived.
		if (port->m_nRcvSize == 2)
		{
			GetPortReadResult(port);
		}
		int result;
		if (port->m_nRcvSize == 1)
		{
			port->m_osRead.Offset += port->m_dwReceived;
			ResetEvent(port->m_osRead.hEvent);
			port->m_nRcvSize = 0;
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	internal unsafe static uint GetPortReadResult(CCommPort* port)
	{
		uint result;
		if (port->m_nRcvSize == 2)
		{
			// Always waits for completion. On failure the Win32 error is kept in m_dwLastError and
			// the byte count becomes 0, so CompletePortRead advances the offset by nothing.
			if (GetOverlappedResult(port->m_hCom, &port->m_osRead, &port->m_dwReceived, 1) != 1)
			{
				port->m_dwLastError = GetLastError();
				port->m_dwReceived = 0u;
			}
			port->m_nRcvSize = 1;
			result = port->m_dwReceived;
		}
		else
		{
			result = 0u;
		}
		return result;
	}

	internal unsafe static void SetPortDtr(CCommPort* port, int bSet)
	{
		// Any value other than 1 clears DTR.
		if (bSet == 1)
		{
			EscapeCommFunction(port->m_hCom, 5u);
		}
		else
		{
			EscapeCommFunction(port->m_hCom, 6u);
		}
	}

	internal unsafe static void SetPortRts(CCommPort* port, int bSet)
	{
		// Any value other than 1 clears RTS.
		if (bSet == 1)
		{
			EscapeCommFunction(port->m_hCom, 3u);
		}
		else
		{
			EscapeCommFunction(port->m_hCom, 4u);
		}
	}

	internal unsafe static void PurgePort(CCommPort* port)
	{
		// 12 is PURGE_TXCLEAR combined with PURGE_RXCLEAR, so both driver buffers are emptied; the
		// return value is ignored.
		PurgeComm(port->m_hCom, 12u);
	}
}
