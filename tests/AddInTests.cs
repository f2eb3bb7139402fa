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

        /// <summary>
        /// A project without the template level, and a Tg template project opened in the background with
        /// no active document.
        /// </summary>
        [Theory]
        [InlineData("Level 1", true)]
        [InlineData("Tg-Template", false)]
        public void OtherProjectsAreLeftUntouched(string levelName, bool activate)
        {
            StringWriter output = new StringWriter();
            Document doc = Open(levelName, false, output, activate);

            Assert.Equal(Sample.Print(TgTemplate.Create(levelName)), Sample.Print(doc));
            Assert.Equal("TangentImport.TgApp.OnStartup: Succeeded" + Environment.NewLine, output.ToString());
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
        /// Starts the add-in, shuts it down first where asked, and opens the project, active or not, with
        /// what the host and the TaskDialog print going to output.
        /// </summary>
        private static Document Open(string levelName, bool shutDownFirst, StringWriter output, bool activate = true)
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
                return host.Open(levelName, activate);
            }
            finally
            {
                Console.SetOut(console);
            }
        }
    }
}
