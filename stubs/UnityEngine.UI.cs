// Stand-in for Unity's UI module, which the scripts import but do not call.
namespace UnityEngine.UI { }
