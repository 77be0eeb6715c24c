/* knockout-3.0.0.js: stand-in, the exam player's scripts are not part of this repository. */
