namespace TangentImport.Tests
{
    using System;
    using System.IO;
    using Autodesk.Revit.DB;
    using Microsoft.Win32;
    using RevitHost;
    using Xunit;

    /// <summary>
    /// Start and stop, and the import on opening a Tg template project, through the manifest as the host
    /// loads it. The registry value points at the sample export, in a registry folder of the tests' own.
    /// </summary>
    public class AddInTests
    {
        static AddInTests()
        {
            string store = Path.Combine(Path.GetTempPath(), "TangentImport.Tests.registry");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", store);
            Registry.LocalMachine.CreateSubKey("SOFTWARE\\Tangent\\TArch\\9.0").SetValue("Location", Sample.TArch);
        }

        [Fact]
        public void OpeningATgTemplateProjectImportsTheExport()
        {
            StringWriter output = new StringWriter();
            Document doc = Open("Tg-Template", false, output);

            Assert.Contains("TaskDialog haha: " + Sample.TArch + "\\sys\\revit.xml", output.ToString());
            Sample.AssertImported(doc);
        }

        [Fact]
        public void AProjectWithoutTheTemplateLevelIsLeftUntouched()
        {
            StringWriter output = new StringWriter();
            Document doc = Open("Level 1", false, output);

            Assert.Equal(Sample.Print(TgTemplate.Create("Level 1")), Sample.Print(doc));
            Assert.DoesNotContain("TaskDialog", output.ToString());
        }

        [Fact]
        public void AfterShutdownOpeningChangesNothing()
        {
            StringWriter output = new StringWriter();
            Document doc = Open("Tg-Template", true, output);

            Assert.Equal(new[] { "TangentImport.TgApp.OnStartup: Succeeded", "TangentImport.TgApp.OnShutdown: Succeeded" },
                output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
            Assert.Equal(Sample.Print(TgTemplate.Create("Tg-Template")), Sample.Print(doc));
        }

        /// <summary>
        /// Starts the add-in, shuts it down first where asked, and opens the project, with what the host
        /// and the TaskDialog print going to output.
        /// </summary>
        private static Document Open(string levelName, bool shutDownFirst, StringWriter output)
        {
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                Host host = new Host(Sample.Manifest, output);
                if (shutDownFirst)
                {
                    host.Shutdown();
                }
                return host.Open(levelName);
            }
            finally
            {
                Console.SetOut(console);
            }
        }
    }
}
