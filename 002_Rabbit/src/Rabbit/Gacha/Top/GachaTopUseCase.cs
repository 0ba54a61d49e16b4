namespace Rabbit.Gacha.Top
{
    using UniRx;
    using Rabbit.Helper;
    using Rabbit.Helper.Hall.AssetBundleManager;
    using Rabbit.Model;
    using Rabbit.Model.Gacha.Top;
    using Rabbit.Scenes;
}
