using UniRx;
using UnityEngine;
using Rabbit.Scenes;

namespace Rabbit.Hall.Preview
{
}
