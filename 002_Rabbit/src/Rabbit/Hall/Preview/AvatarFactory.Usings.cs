using Rabbit.Model.Hall.Common;
using UniRx;
using UnityEngine;
using Spine.Unity;
using Rabbit.Helper.Chara;

namespace Rabbit.Hall.Preview
{
}
