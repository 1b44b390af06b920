// Stand-in for the SDK's service framework: the base class of the command sets; none of its
// members is called.
namespace Nova.SampleFrameWork.Common
{
    public abstract class AbstractService<T>
    {
    }
}
