namespace Rabbit.Helper.Chara
{
    using Rabbit.Model.Chara;
    using Rabbit.Scenes;
    using UnityEngine;
    using Spine;
}
