// Stand-in for Unity's UI module: the scripts only name its namespace.
namespace UnityEngine.UI { }
