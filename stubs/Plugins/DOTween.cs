// Stand-in for the DOTween plug-in: the namespaces the scripts name; none of DOTween is called.
namespace DG.Tweening
{
}

namespace DG.Tweening.Core
{
}

namespace DG.Tweening.Plugins.Options
{
}
