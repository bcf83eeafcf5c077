public interface IMountable
{
    void Mount();
    void UnMount();
}
