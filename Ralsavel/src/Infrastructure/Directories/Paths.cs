/*
 * Lays out the application's folders on the base path helper: application data sits in a named
 * folder under Data, and Sequences is created before the base directories.
 */
using Belrador.Common.Directories;
using Ralsavel.Infrastructure.Constants;

namespace Ralsavel.Infrastructure.Directories
{
	internal class Paths : PathsBase
	{
		static Paths() => Current = new Paths("C:\\");

		public Paths(string installDisk = @"C:\") : base(installDisk)
		{
		}

		public override string ApplicationData => Combine(Data, $@"{AppConstants.APPLICATION_FOLDER_NAME}\");

		public override void CreateDirectories()
		{
			
			CreateDirectory(Sequences);
			base.CreateDirectories();
		}
	

		public static Paths Current { get; }
	}
}
