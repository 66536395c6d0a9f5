/*
 * Holds the single shared file helper, built on Paths.Current with text from the application's
 * resource manager, and has the base install the Unicard7 item.
 */
using Belrador.Common.Directories;
using Ralsavel.Properties;
using System.Resources;

namespace Ralsavel.Infrastructure.Directories
{
	internal sealed class Files : FilesBase<Paths>
	{
		static Files() => Current = new Files();

		internal Files() : base(Paths.Current)
		{

		}

		protected override ResourceManager ResourceManager => Resources.ResourceManager;

		public static Files Current { get; }


		


		public void InstallUnicards()
		{
			InstallUnicard("Unicard7");
		}
	}
}
