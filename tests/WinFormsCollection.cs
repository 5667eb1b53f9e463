using Xunit;

namespace Tests
{
    // Every test class that creates a control joins this collection: Mono's test host crashes on parallel UI tests.
    [CollectionDefinition("WinForms", DisableParallelization = true)]
    public class WinFormsCollection
    {
    }
}
