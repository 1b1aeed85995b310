/*
 * The game's files import both System and Elravan.Common, and .NET has a System.TimeProvider of
 * its own, which the engine's runtime never had; this alias makes TimeProvider mean the
 * framework's in every file.
 */
global using TimeProvider = Elravan.Common.TimeProvider;
