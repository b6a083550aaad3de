// Stand-in for Uno Platform's Windows.Storage, which no registry here serves: the project only imports the namespace, so the main project compiles this file itself.
namespace Windows.Storage;
