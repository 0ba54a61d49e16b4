using Rabbit.Model.Hall.Common;
using UniRx;
using UnityEngine;
using Spine.Unity;
using Rabbit.Model.Hall.Friend;
using Rabbit.Model.Hall.Preview;
using Rabbit.Helper.Hall.AssetBundleManager;
using Rabbit.Helper.Chara;

namespace Rabbit.Hall.Preview
{
}
