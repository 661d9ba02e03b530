/*
 * The engine stand-in keeps one object world per process: test classes that build objects in it
 * and run frames join the "Engine" collection, which runs alone, after the others.
 */
using Xunit;

[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection
{
}
