namespace Rabbit.Hall.Common
{
    using Rabbit.Model.Common;
    using UnityEngine;
    using UniRx;
}
