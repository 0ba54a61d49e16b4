namespace Rabbit.Scenes
{
    using UniRx;
}
