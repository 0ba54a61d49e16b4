namespace Rabbit.Hall.Common
{
    using UnityEngine;
    using UniRx;
}
