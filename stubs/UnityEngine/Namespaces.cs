// Placeholder so the engine stand-in assembly builds; the stand-in issues fill it.
namespace UnityEngine { }
