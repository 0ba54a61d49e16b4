namespace Rabbit.Gacha.Top
{
    using UniRx;
    using Rabbit.Helper;
    using Rabbit.Model;
    using Rabbit.Scenes;
}
