using System.Configuration;
using System.Reflection;
using System.Web;
using NUnit.Framework;

namespace SolneLia.Tests
{
    /// <summary>
    /// Outside a web host, Mono's System.Web replaces the configuration system the first time it
    /// starts, and the new one cannot find this program's settings. The tests read their settings
    /// from the program's config file, so the original system is put back once System.Web has
    /// started.
    /// </summary>
    [SetUpFixture]
    public class TestSetup
    {
        [OneTimeSetUp]
        public void KeepProgramConfiguration()
        {
            FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            object programSystem = system.GetValue(null);
            new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(null));
            system.SetValue(null, programSystem);
        }
    }
}
