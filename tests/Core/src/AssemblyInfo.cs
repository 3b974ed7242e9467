using Xunit;

// The test classes run one after another: Mono 6.8 at times crashes (SIGSEGV in mono_assembly_load_reference) when
// several classes start at once and load Core's assemblies in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
