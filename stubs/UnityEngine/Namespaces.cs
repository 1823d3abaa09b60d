// Placeholder declaring the UnityEngine namespace; the engine stand-ins live in the folders beside it.
namespace UnityEngine { }
