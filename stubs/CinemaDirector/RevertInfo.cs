// Stand-in for CinemaDirector's RevertInfo (named by src's IRevertable only).
namespace CinemaDirector
{
	public class RevertInfo
	{
	}
}
