namespace Garveto
{
    public delegate void DelegateClass2(GameScreen mapParent, SpecialObjectsMap o);
}
