using UniRx;
using Rabbit.Model.Hall.Preview;
using UnityEngine;
using Rabbit.Scenes;

namespace Rabbit.Hall.Preview
{
}
