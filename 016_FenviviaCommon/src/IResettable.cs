namespace Fenvivia.Common
{
    public interface IResettable
    {
        void Reset();
    }
}
