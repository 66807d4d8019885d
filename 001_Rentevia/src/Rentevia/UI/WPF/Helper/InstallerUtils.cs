/*
 * Reads one value from the Property table of an MSI package through msi.dll. The property name is
 * bound as a query parameter, a view is executed and fetched, and the string is read in two
 * passes: the first gets the length, the second gets the text. Any nonzero status becomes a
 * Win32Exception, and the handles opened along the way are closed in finally.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Rentevia.UI.WPF.Helper
{
	public static class InstallerUtils
	{
		[DllImport("msi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern uint MsiOpenDatabase(string databasePath, IntPtr persistFlag, out IntPtr databaseHandle);

		[DllImport("msi.dll", EntryPoint = "MsiDatabaseOpenViewW", CharSet = CharSet.Unicode)]
		private static extern int MsiDatabaseOpenView(IntPtr databaseHandle, [MarshalAs(UnmanagedType.LPWStr)] string query, out IntPtr viewHandle);

		[DllImport("msi.dll", CharSet = CharSet.Unicode)]
		private static extern int MsiViewExecute(IntPtr viewHandle, IntPtr recordHandle);

		[DllImport("msi.dll", CharSet = CharSet.Unicode)]
		private static extern uint MsiViewFetch(IntPtr viewHandle, out IntPtr recordHandle);

		[DllImport("msi.dll", CharSet = CharSet.Unicode)]
		private static extern int MsiRecordGetString(IntPtr recordHandle, int field, IntPtr value, ref int length);

		[DllImport("msi.dll", CharSet = CharSet.Unicode)]
		private static extern uint MsiRecordSetString(IntPtr recordHandle, int field, string value);

		[DllImport("msi.dll", ExactSpelling = true)]
		private static extern IntPtr MsiCreateRecord(uint fieldCount);

		[DllImport("msi.dll", ExactSpelling = true)]
		private static extern uint MsiCloseHandle(IntPtr handle);

		public static string GetProperty(string path, string property)
		{
			var query = @"SELECT Value FROM Property WHERE Property = ?";

			IntPtr databaseHandle = IntPtr.Zero;
			IntPtr viewHandle = IntPtr.Zero;
			IntPtr recordHandle = IntPtr.Zero;

			try
			{
				// A zero persist flag opens the package read-only.
				var openResult = MsiOpenDatabase(path, IntPtr.Zero, out databaseHandle);

				if (openResult != 0)
				{
					throw new Win32Exception((int)openResult, @"Couldn't open database.");
				}

				recordHandle = MsiCreateRecord(1);
				if (recordHandle == IntPtr.Zero)
				{
					throw new Win32Exception(@"Couldn't create record handle.");
				}

				// Field 1 of this record is bound to the ? in the query by MsiViewExecute, so the
				// name never becomes part of the SQL text.
				var setResult = MsiRecordSetString(recordHandle, 1, property);
				if (setResult != 0)
				{
					throw new Win32Exception((int)setResult, @"Couldn't set query parameter.");
				}

				var viewResult = MsiDatabaseOpenView(databaseHandle, query, out viewHandle);
				if (viewResult != 0L)
				{
					throw new Win32Exception(viewResult, @"Couldn't open database view.");
				}
				var executeResult = MsiViewExecute(viewHandle, recordHandle);
				if (executeResult != 0L)
				{
					throw new Win32Exception(executeResult, @"Couldn't execute query.");
				}
				// If no row matches, the fetch returns a nonzero status, so a missing property
				// throws rather than returning null. After this call recordHandle refers to the
				// fetched row, whose field 1 holds the Value column.
				var fetchResult = MsiViewFetch(viewHandle, out recordHandle);
				if (fetchResult != 0)
				{
					throw new Win32Exception((int)fetchResult, @"Couldn't fetch value.");
				}

				// allocate some space to store the return string

				var sb = Marshal.AllocHGlobal(2);
				int sz = 0;
				// With sz at 0, this call only reports the length. It sets sz to the character
				// count without the terminator.
				var result = MsiRecordGetString(recordHandle, 1, sb, ref sz);

				// ERROR_MORE_DATA
				if (result != 234L)
				{
					Marshal.FreeHGlobal(sb);
					throw new Win32Exception(result, @"Couldn't read value from result.");
				}

				// For example, a value of "1.2.3" gives sz = 5; it becomes 6 here, and the next
				// line allocates 12 bytes.
				sz++; // NULL terminated string
				Marshal.FreeHGlobal(sb);

				sb = Marshal.AllocHGlobal((sz * sizeof(char)));
				result = MsiRecordGetString(recordHandle, 1, sb, ref sz);

				if (result != 0L)
				{
					Marshal.FreeHGlobal(sb);
					throw new Win32Exception(result, @"Couldn't read value from result.");
				}

				// After the second read, sz holds the number of characters copied, not counting
				// the terminator, so exactly that many are turned into the string.
				var propertyValue = Marshal.PtrToStringAuto(sb, sz);

				Marshal.FreeHGlobal(sb);
				return propertyValue;
			}
			finally
			{
				// Each handle is closed only if it was obtained, so a failure early in the method
				// skips the handles that are still zero.
				if (databaseHandle != IntPtr.Zero)
				{
					MsiCloseHandle(databaseHandle);
				}

				if (viewHandle != IntPtr.Zero)
				{
					MsiCloseHandle(viewHandle);
				}

				if (recordHandle != IntPtr.Zero)
				{
					MsiCloseHandle(recordHandle);
				}
			}
		}
	}
}
