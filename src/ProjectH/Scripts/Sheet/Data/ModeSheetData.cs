using GoogleSheet.Core.Type;
using UnityEngine;
